/*
 * Prepares each scene on start. It applies the stored time of day and creates a default game state
 * when none exists. It makes sure one persistent Dialogue Manager and one Player exist, then
 * resets the player's time gate, position and camera. Finally it binds scene cameras and shows the
 * scene-name banner.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneSetter : MonoBehaviour
{
    public void CallSceneName()
    {
        GameObject Canvas = Instantiate(Resources.Load("Tools/SceneTextCanvas")) as GameObject;
        foreach (Text thisText in Canvas.GetComponentsInChildren<Text>())
        {
            thisText.text = SceneManager.GetActiveScene().name.ToUpper();
        }
    }
    // Use this for initialization
    void Start()
    {
        GeneralFunctions.TimeOfDay(CurrentGameState.TimeOfDay);
		
		// With no catSpecs yet, a fresh game state and default cat are built, because the player's
		// sprite picker reads catSpecs in Awake.
		if (CurrentGameState.catSpecs == null) {
            Debug.Log("Should only activate in testing scenes");
            GameState gameStateInit = new GameState();
            gameStateInit.InitializeGame();
			CurrentGameState.catSpecs = new cat();
		}
		
        GameObject Player = null;

        // Looking the object up by name first keeps a single copy, since DontDestroyOnLoad objects
        // carry over into later scenes.
        if (GameObject.Find("Dialogue Manager") == null) 
        {
            GameObject thing = Instantiate(Resources.Load("Tools/Dialogue Manager")) as GameObject;
            thing.name = "Dialogue Manager";
            DontDestroyOnLoad(thing);
        }

        if (GameObject.Find("Player") == null)
        {
            Player = Instantiate(Resources.Load("Player")) as GameObject;
            Player.name = "Player";
            Player.GetComponent<TimeOfDayGate>().Reset();
            Player.GetComponent<TimeOfDayGate>().RunDisable();
            DontDestroyOnLoad(Player);
        }
        else
        {
            Player = GameObject.Find("Player");
            Player.GetComponent<TimeOfDayGate>().Reset();
            Player.GetComponent<TimeOfDayGate>().RunDisable();
        }

        // Runs on whichever Player instance was created or found above.
        Player.GetComponent<PlayerPosition>().AssignPosition();
        Player.GetComponent<PlayerMobility>().FindCamera();
        foreach (CameraSetter thing in FindObjectsOfType<CameraSetter>())
        {
            thing.SetCamera();
        }
        CallSceneName();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
