/*
 * At Start, shows the bridge as already placed when the game-state flag under GeneralChangeId is
 * set. PlaceBridge plays the placing animation, sets child TalkButton animators to their down
 * state, sets that flag and removes "Planks" from the items.
 */
using UnityEngine;

public class BridgeController : MonoBehaviour {
    public string GeneralChangeId = "bridge-";
    string state;
	void Start () {
        if(CurrentGameState.GeneralChanges[GeneralChangeId])
        {
            GetComponent<Animator>().SetTrigger("Set");
        }
	}
    public void PlaceBridge()
    {
        GetComponent<Animator>().SetTrigger("Place");
        foreach(Animator anim in GetComponentsInChildren<Animator>() )    
        {
            if(anim.gameObject.name == "TalkButton")
            {
                anim.SetBool("TalkDown", true);
                anim.SetBool("TalkUp", false);
            }
        }
        CurrentGameState.GeneralChanges[GeneralChangeId] = true;
        Item.item.LoseItem("Planks");
    }
    void Update () {
    }
}
