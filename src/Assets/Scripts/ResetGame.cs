using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
public class ResetGame : MonoBehaviour
{
    public static void Reset()
    {
        // State is reset before the load, so the title scene starts from the reset state.
        CurrentGameState.ResetGame();
        SceneManager.LoadScene("Title Screen");
    }

    private static UnityAction bb;
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(delegate { Reset(); });
    }

    // Update is called once per frame
    void Update()
    {
    }
}
