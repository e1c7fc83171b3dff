using UnityEngine;

public class UpdateEditCanvas : MonoBehaviour
{
    public void partSelectorSwitchPart() {
        // Objects are looked up by name on each call; Player must exist and carry
        // CatSpriteCustomizer.
        GameObject player = GameObject.Find("Player");
        player.GetComponent<CatSpriteCustomizer>().partSelectorSwitchPart();
    }
    public void colouringUpdate() {
        GameObject player = GameObject.Find("Player");
        player.GetComponent<CatSpriteCustomizer>().coloringDisplay();
    }
    public void startEditing() {
        GameObject Greeting = GameObject.Find("GreetingsCanvas");
        // GreetingsCanvas must be active with an Animator that has a "down" trigger.
        Greeting.GetComponent<Animator>().SetTrigger("down");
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
