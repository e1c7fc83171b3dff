/*
 * Small scene-scripting helpers that act on objects found by name through GameObject.Find and take
 * their arguments as one string, split on '#' by ParametersFunction. They adjust music, ambient
 * light and sounds, change items, move, flip and re-express characters, spawn prefabs from
 * Resources and switch UI panels. Most helpers expect the named objects to exist in the scene.
 * Item changes and full recovery report through a NotificationText prefab placed under
 * NotificationCanvas.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using system = System.Object;

public class GeneralFunctions : MonoBehaviour {

	public GeneralFunctions () {}

	public void LowerMusicIntroParam(){
		GameObject.Find("MusicPlayer").GetComponent<MusicSingleton>().FadeMusicIntro(0f);
	}

	public void RaiseMusicIntroParam(){
		GameObject.Find("MusicPlayer").GetComponent<MusicSingleton>().FadeMusicIntro(1f);
	}

	/// <summary>
	/// Only "Day" and "Night" change the ambient light; any other value leaves it as it was.
	/// </summary>
	public static void TimeOfDay(string TimeOfDay) {
		if (TimeOfDay == "Day") {
			RenderSettings.ambientLight = new Color(1f, 1f, 1f);
		} else if (TimeOfDay == "Night") {
			RenderSettings.ambientLight = new Color(0.32f, 0.4f, 0.85f); 
			RenderSettings.ambientLight = Color.Lerp(
				RenderSettings.ambientLight, new Color(0.32f, 0.4f, 0.85f), Mathf.PingPong(Time.time, 1));
		}
	}

	/// <summary>
	/// Stores the path "event:/" + sound on the target's emitter, then plays a separate instance of
	/// that event; releasing right after start lets FMOD free the instance once it stops, so no
	/// handle is kept.
	/// </summary>
	public void PlaySound(string sound, GameObject target) {
		target.GetComponent<FMODUnity.StudioEventEmitter>().Event = "event:/" + sound;
		FMOD.Studio.EventInstance soundInstance = FMODUnity.RuntimeManager.CreateInstance(target.GetComponent<FMODUnity.StudioEventEmitter>().Event);
		soundInstance.start();
		soundInstance.release();
    }

	/// <summary>
	/// Splits a packed argument on '#', e.g. "Guard#1#0.5#0" gives four parts; a string with no '#'
	/// gives a one-element array.
	/// </summary>
	public static string[] ParametersFunction(string referenceString){
		return referenceString.Split('#');
	}

	public void FullRecovery(string[] parameters){
		FullRecovery();
	}

	public void Call(string name, string[] parameters) {
	}

	public void DebugLog (string[] parameters){
		Debug.Log(parameters[0]);
	}

	public void PlayAnimation(string[] parameters){

	}

	public void ActivateChildOfObject(string name){
		GameObject.Find(name).GetComponent<ChangeChildScale>().ScaleUp();
	}

	public void StartSpecificBattleInChild(string name){
		GameObject.Find(name).GetComponent<CombatStarter>().StartSpecificBattle(GameObject.Find(name).GetComponent<CombatStarter>().EncounterName);
	}

	public void KillBoxColliderOn(string name){
		GameObject.Find(name).GetComponent<BoxCollider2D>().enabled = false;
	}

	/// <summary>
	/// Expects "objectName#expression": searches the object and all its descendants, the object
	/// itself included, for the first one named "face" and passes the expression to its
	/// ExpressionHandler, so such a descendant must exist.
	/// </summary>
	public void ChangeExpression(string parameter){
		string[] parameters = ParametersFunction(parameter);
		GameObject parentObject = GameObject.Find(parameters[0]);
		GameObject face = null;

        foreach (Transform child in parentObject.GetComponentsInChildren<Transform>())
        {
			if (child.name == "face"){
				face = child.gameObject;
				break;
			}
		}

		face.GetComponent<ExpressionHandler>().ChangeExpression(parameters[1]);
	}

	/// <summary>
	/// Destroys each '#'-separated name, e.g. "a#b" destroys a and b.
	/// </summary>
	public void DestroyObject(string parameter){
		string[] parameters = ParametersFunction(parameter);
		foreach(string s in parameters){
			Destroy(GameObject.Find(s));
		}
	}

	/// <summary>
	/// Hides the object named "sidekick" and spawns a NormalCat prefab named sidekickConvo half a
	/// unit above the player, with mobility mode "stop" and its own sprite and label.
	/// </summary>
	public void PopSidekick(string parameters){
		GameObject.Find("sidekick").SetActive(false);

		Vector3 playerPosition = GameObject.Find("Player").transform.position;

		GameObject g = Instantiate(Resources.Load("Sprites/cat prefabs/NormalCat")) as GameObject;
		g.name = "sidekickConvo";
		g.GetComponent<PlayerMobility>().mode = "stop";
		g.GetComponentInChildren<PlayerSpritePicker>().Name = "cat4";
		g.GetComponentInChildren<NameDisplay>().TextToDisplay = "Sausage";
		g.transform.position = new Vector3(playerPosition.x, playerPosition.y + 0.5f, playerPosition.z);

	}


	public void DestroySelf(){
		Destroy(this.gameObject);
	}

	/// <summary>
	/// If destroying the parent throws, the parent is deactivated instead.
	/// </summary>
	public void DestroyParent(){
		try{
			Destroy(this.gameObject.transform.parent.gameObject);
		}catch{
			this.gameObject.transform.parent.gameObject.SetActive(false);
		}
		
	}
	public void DestroyCombat(){
		Destroy(GameObject.Find("CombatBits(Clone)"));
	}

	public static void DestroyGameObject(GameObject ObjectToDestroy){
		Destroy(ObjectToDestroy);
	}

	public void CreateObject(string parameters){
		Instantiate(Resources.Load("Sprites/" + parameters));
	}

	/// <summary>
	/// Needs an object named TempConvoFocus to place the new object; StaticCreateThis skips
	/// placement when it is absent.
	/// </summary>
	public void CreateThis(string parameter){
		GameObject go = Instantiate(Resources.Load("Sprites/" + parameter)) as GameObject;
		go.transform.position = GameObject.Find("TempConvoFocus").transform.position;
	}
	
	public static void StaticDestroyThis(string ObjectToDestroy){
		Destroy(GameObject.Find(ObjectToDestroy));
	}

	public static void StaticCreateThis(string parameter){
		GameObject go = Instantiate(Resources.Load("Sprites/" + parameter)) as GameObject;
		if (GameObject.Find("TempConvoFocus") != null){
		go.transform.position = GameObject.Find("TempConvoFocus").transform.position;
		}
	}

	public void TakeItem(string parameters){
		Item.item.LoseItem(parameters);
	}

	/// <summary>
	/// Expects "itemName#amount", e.g. "Fish#3" adds three Fish and shows "Fish x3"; an empty name
	/// does nothing, an unknown name only logs, and a missing or non-numeric amount throws before
	/// either check.
	/// </summary>
	public void GiveItem(string parameters){
		string item = ParametersFunction(parameters)[0];
		int amount = int.Parse(ParametersFunction(parameters)[1]);
		if (item != string.Empty){
			if (Item.GetItemByName(item) != null){
				Item.item.AddItem(item, amount);
				GameObject pop = Instantiate(Resources.Load("Tools/NotificationText")) as GameObject;
				pop.GetComponent<UnityEngine.UI.Text>().text = item + " x" + amount;
				pop.transform.SetParent(GameObject.Find("NotificationCanvas").transform, false);
			}else {
				Debug.Log("Item " + item + "not found");
			}
		}
	}

	/// <summary>
	/// Parses like GiveItem, but the message follows the sign: "Fish#-2" shows "Fish -2", and zero
	/// also takes the second branch, showing "Fish 0".
	/// </summary>
	public static void ChangeItem(string parameters){
		string item = ParametersFunction(parameters)[0];
		int amount = int.Parse(ParametersFunction(parameters)[1]);
		if (item != string.Empty){
			if (Item.GetItemByName(item) != null){
				Item.item.AddItem(item, amount);
				GameObject pop = Instantiate(Resources.Load("Tools/NotificationText")) as GameObject;
				if (amount > 0){
				pop.GetComponent<UnityEngine.UI.Text>().text = item + " x" + amount;
				}else{
				pop.GetComponent<UnityEngine.UI.Text>().text = item + " " + amount;	
				}
				pop.transform.SetParent(GameObject.Find("NotificationCanvas").transform, false);
			}else {
				Debug.Log("Item " + item + "not found");
			}
		}
	}

	//flip character
	public void FlipCharacter( string parameters ){
		// Expects "objectName#value"; nothing happens when the object has no PlayerSpritePicker on
		// it or below it.
		string[] ParameterArray = ParametersFunction(parameters);
		if (GameObject.Find(ParameterArray[0]).GetComponentInChildren<PlayerSpritePicker>() != null){
		GameObject.Find(ParameterArray[0]).GetComponentInChildren<PlayerSpritePicker>().flipper(int.Parse( ParameterArray[1] ));
		}
	}

	//aka teleport
	public void PlaceCharacterRelativeToPlayer( string parameters) {
		// Expects "name#x#y#z" as offsets from the player: "Guard#1#0.5#0" with the player at
		// (2,3,0) puts Guard at (3,3.5,0); invariant culture keeps '.' as the decimal separator on
		// every locale.
		string[] ParameterArray = ParametersFunction(parameters);
		Vector3 PlayerPosition = GameObject.Find("Player").transform.position;
		GameObject.Find(  ParameterArray[0]  ).transform.position = 
			new Vector3(float.Parse( ParameterArray[1], CultureInfo.InvariantCulture ) + PlayerPosition.x, float.Parse( ParameterArray[2], CultureInfo.InvariantCulture ) + PlayerPosition.y , float.Parse( ParameterArray[3], CultureInfo.InvariantCulture ) + PlayerPosition.z  );
	}

	/// <summary>
	/// Same format, but the offsets are added to the object's own position, so it moves by (x, y,
	/// z).
	/// </summary>
	public void PlaceCharacterRelativeToSelf( string parameters) {
		string[] ParameterArray = ParametersFunction(parameters);
		Vector3 SelfPosition = GameObject.Find( ParameterArray[0]  ).transform.position;
		GameObject.Find(  ParameterArray[0]  ).transform.position = 
			new Vector3(float.Parse( ParameterArray[1], CultureInfo.InvariantCulture) + SelfPosition.x, float.Parse(ParameterArray[2], CultureInfo.InvariantCulture)  + SelfPosition.y , float.Parse(ParameterArray[3], CultureInfo.InvariantCulture)  + SelfPosition.z  );
	}

	public static void PlayerCatMove(bool canMove) {
		GameObject.Find("Player").GetComponent<MouseMove2D>().MovementAllowed = canMove;
		GameObject.Find("Player").GetComponent<PlayerMobility>().enabled = canMove;
	}

	/// <summary>
	/// Refills health and effort for each saved combatant; the notification is spawned inside the
	/// loop, so one appears per combatant.
	/// </summary>
	public static void FullRecovery(){
		foreach(CombatantFull.CatSave s in CurrentGameState.combatants){
			s.Health = s.MaxHealth;
			s.Effort = s.MaxEffort;

			GameObject pop = Instantiate(Resources.Load("Tools/NotificationText")) as GameObject;
				pop.GetComponent<UnityEngine.UI.Text>().text = "Fully Recovered!";
				pop.transform.SetParent(GameObject.Find("NotificationCanvas").transform, false);
		}
	}

	public void PlayASound() {
		FMODUnity.RuntimeManager.PlayOneShotAttached(this.GetComponent<FMODUnity.StudioEventEmitter>().Event, this.gameObject);
	}

	public void PlayASpecificSound(string sound) {
		FMODUnity.RuntimeManager.PlayOneShotAttached(sound, this.gameObject);
	}

	public void TakeNap (string ChangingToTime) {
		CurrentGameState.TimeOfDay = ChangingToTime;
		UnityEngine.Object.Instantiate(Resources.Load("UI Prefabs/SleepCanvas"));
	}

	public void EnablePlayerMobility() {
		GameObject.Find("Player").GetComponentInChildren<PlayerMobility>().enabled = true;
	}

	public void DisablePlayerMobility() {
		GameObject.Find("Player").GetComponentInChildren<PlayerMobility>().enabled = false;
	}

	public void SaveGame() {
		GameState.SaveGame();
	}

	public void Saved() {
		CurrentGameState.Saving = false;
	}

	/// <summary>
	/// With the player active, returns the combatant named "Nugget"; otherwise the one whose name
	/// matches ActiveSidekick; null when nothing matches.
	/// </summary>
	public static CombatantFull.CatSave GetActiveExploreCombatant(){
		CombatantFull.CatSave activeCat = null;
		if (CurrentGameState.ActiveCharacter == "Player"){
			foreach(CombatantFull.CatSave s in CurrentGameState.combatants){
				if (s.Name == "Nugget"){
					activeCat = s;
					break;
				}
			}
		}else{
			foreach(CombatantFull.CatSave s in CurrentGameState.combatants){
				if (s.Name == CurrentGameState.ActiveSidekick){
					activeCat = s;
					break;
				}
			}
		}
		return activeCat;
	}

	/// <summary>
	/// Counts panels whose rectangle does not contain the mouse and returns true only if that is
	/// every panel: two panels with the mouse over one give a count of 1 and false; an empty list
	/// gives 0 == 0, so true.
	/// </summary>
	public static bool HideIfClickedOutsideResult(List<Transform> panels) {
     
	int hasToClose = 0;

        // Check if the mouse was clicked over the UI element
		foreach(Transform pan in panels){
        if (!RectTransformUtility.RectangleContainsScreenPoint(pan.GetComponent<RectTransform>(), Input.mousePosition, Camera.main))
        {
			hasToClose +=1;
        }
		}
		if (hasToClose == panels.Count){
			return true;
		}
		return false;

    
	}

	public static void CloseAll(List<Transform> ToClose) {
		foreach(Transform t in ToClose){
			t.GetComponent<Animator>().SetTrigger("down");
		}
	}

	/// <summary>
	/// For "Nugget" shows every child of playerCatPanel and hides those of sidekickPanel; any other
	/// name does the reverse.
	/// </summary>
	public static void RefreshPanelCat(String catName) {
		if (catName == "Nugget"){
			foreach(Transform child in GameObject.Find("playerCatPanel").transform){
				child.gameObject.SetActive(true);
			}
			foreach(Transform child in GameObject.Find("sidekickPanel").transform){
				child.gameObject.SetActive(false);
			}
		}else{
			foreach(Transform child in GameObject.Find("playerCatPanel").transform){
				child.gameObject.SetActive(false);
			}
			foreach(Transform child in GameObject.Find("sidekickPanel").transform){
				child.gameObject.SetActive(true);
			}
		}
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
}
