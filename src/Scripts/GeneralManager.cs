using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using FMODUnity;

public class GeneralManager : MonoBehaviour
{
    public GeneralManager()
    {
    }

    //helper function for changing the main menu scene to game scene.
    public static void changeScene(string name){
        SceneManager.LoadScene(name);
    }

    public void PlayClip(){
        // An index past the last sibling moves the image to the end, so it draws above its
        // siblings.
        GameObject.Find("FadeImage").transform.SetSiblingIndex(100); //making the black image visible
        GameObject.Find("FadeImage").GetComponent<Animator>().SetTrigger("StartGame"); //Starts a fade into black
    }

    public void StartGame()
    {
        // Only the constructor's side effects matter; the instance is discarded before the scene
        // loads.
        GameState CheckValidity = new GameState();
        SceneManager.LoadScene("CustomizeCat");
    }
    public void LoadGame(){
        Debug.Log("Loading");
        GameState.LoadGame();
        
    }

    public void SaveGame(){
        Debug.Log("Saving");
        GameState.SaveGame();
    }

    public void OpenCredits(bool open){
        GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled = open;
    }

    /// <summary>
    /// Copies the player's position into a three-element array in x, y, z order.
    /// </summary>
    public static float[] currentPosition(){
        GameObject player = GameObject.Find("Player");
        float[] newPosition = {player.transform.position.x, player.transform.position.y, player.transform.position.z};
        return newPosition;
    }
 
    // Use this for initialization
    void Awake(){
    } 

    // Update is called once per frame
    void Update(){
    }
}
