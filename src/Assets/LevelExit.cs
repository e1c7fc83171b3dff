/*
 * Moves the player to a paired scene when a Disruptor flagged IsPlayer enters this trigger. It
 * records the destination scene and exit in CurrentGameState and can start the music fade. Then it
 * activates the transition object and fires the fader's Transition trigger. Start plays the
 * animator trigger named by direction.
 */
using UnityEngine;


public class LevelExit : MonoBehaviour
{
    public string PairedScene;
    public string PairedExit;
    public bool NotExit;
    public GameObject SceneTransitionObject;
    public GameObject Fader;
    public bool ShouldFadeMusic;

    public string direction = "left";

    private void OnTriggerEnter2D(Collider2D player)
    {
        if (player.gameObject.GetComponent<Disruptor>() != null && player.gameObject.GetComponent<Disruptor>().IsPlayer)
        {
            GameObject MusicSingle = GameObject.Find("MusicPlayer");
            if (ShouldFadeMusic)
            {
                MusicSingle.GetComponent<MusicSingleton>().FadingMusic = true;
            }

            CurrentGameState.currentScene = PairedScene;
            CurrentGameState.mode = "explore";
            CurrentGameState.SpawnType = "Exit";
            // Nothing here loads a scene; these values only record where to go.
            CurrentGameState.PairedExit = PairedExit;
            this.SceneTransitionObject.SetActive(true);
            this.Fader.GetComponent<Animator>().SetTrigger("Transition");
        }
    }
    
    void Start()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger(this.direction);
    }

    void Update()
    {
        
    }
}
