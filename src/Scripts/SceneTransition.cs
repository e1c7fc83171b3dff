/*
 * Drives a scene-change or battle transition. Execute records the triggering object and starts the
 * Transition animation trigger. ChangeScene keeps this root alive across the load and asks
 * GeneralManager to switch scenes. BattleTransition has that object's CombatStarter set positions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneTransition : MonoBehaviour {
    public string scene;
    public GameObject LevelEntry;
    public GameObject CombatArea;
    public void Destroy()
    {
        GeneralFunctions.DestroyGameObject(gameObject.transform.root.gameObject);
    }

    public void Execute(GameObject Triggerer)
    {
        CombatArea = Triggerer;
        GetComponent<Animator>().SetTrigger("Transition");
    }
    public void ChangeScene()
    {
        DontDestroyOnLoad(gameObject.transform.root.gameObject);
        GeneralManager.changeScene(scene);
    }
    public void BattleTransition(){
        CombatArea.GetComponent<CombatStarter>().SetPositions();
    }
	// Use this for initialization
	void Start () {
		
		if (LevelEntry != null) {
			if (LevelEntry.GetComponent<LevelExit> () != null) {
				// A linked LevelExit supplies the target scene unless it is flagged NotExit.
				if (!LevelEntry.GetComponent<LevelExit> ().NotExit) {
					scene = LevelEntry.GetComponent<LevelExit> ().PairedScene;
				}
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
        
    }
}
