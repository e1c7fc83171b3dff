/*
 * Title-screen transition helpers that act on this object's grandparent. Destroy removes the
 * grandparent. ChangeScene starts a fresh GameState, keeps the grandparent and a new Player alive
 * across scene loads, spawns a Dialogue Manager, sets the paired exit and loads Fort Pawprint.
 */
using UnityEngine;

public class StartGameTransition : MonoBehaviour
{
    public void Destroy() {
        GeneralFunctions.DestroyGameObject(gameObject.transform.parent.transform.parent.gameObject);
    }

    public void ChangeScene()
    {
        GameState NewGame = new GameState();
        // Initialising the new game state comes first, before any object for the next scene is
        // created.
        NewGame.InitializeGame();

        GameObject.DontDestroyOnLoad(this.gameObject.transform.parent.transform.parent.gameObject);
        GameObject Player = (GameObject)Instantiate(Resources.Load("Player"));
        Player.name = "Player";
        GameObject.DontDestroyOnLoad(Player);
        GameObject Dialogue = (GameObject)Instantiate(Resources.Load("Tools/Dialogue Manager"));
        Dialogue.name = "Dialogue Manager";
        CurrentGameState.PairedExit = "TStoFP";
        GeneralManager.changeScene("Fort Pawprint");
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
