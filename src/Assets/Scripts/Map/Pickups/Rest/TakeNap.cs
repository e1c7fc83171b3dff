/*
 * Rest-point actions exposed as public methods, none of which call each other. PlaySound spawns
 * the nap music as "MusicPlayer". RefreshScene asks that object to fade and stores a battle-type
 * spawn point 3 units above PlayerBed. LoadNewScene reloads the current scene. RefreshScene
 * expects an object named MusicPlayer to exist, such as the one PlaySound creates.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TakeNap : MonoBehaviour
{
    public void FullRecovery() {
        GeneralFunctions.FullRecovery();
    }

    public void PlaySound()
    {
        GameObject MusicPlayer = (GameObject)Instantiate(Resources.Load("Tools/Nap"));
        MusicPlayer.name = "MusicPlayer";
    }

    public void LoadNewScene()
    {
        GeneralManager.changeScene(SceneManager.GetActiveScene().name);
    }

    public void RefreshScene()
    {
        GameObject Music = GameObject.Find("MusicPlayer");
        Music.GetComponent<MusicSingleton>().FadingMusic = true;

        GameObject player = GameObject.Find("PlayerBed");
        // The spawn position is stored as x, y + 3, z. A bed at (4, 10, 0), for example, gives (4,
        // 13, 0).
        CurrentGameState.currentPosition = new float[] { player.transform.position.x, player.transform.position.y + 3, player.transform.position.z };
        CurrentGameState.SpawnType = "Battle";
    }

    // Start is called before the first frame update
    void Start()
    {
        // Marks the parent rather than this object as persistent, so this object survives scene
        // loads as its child.
        DontDestroyOnLoad(this.gameObject.transform.parent.transform);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
