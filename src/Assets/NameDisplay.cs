/*
 * Raises and lowers the TalkButton prompt found under this object's parent as the object named
 * Player enters and leaves this trigger. Entry raises it only outside a conversation, and when
 * RequiresItem is set, only if the inventory holds at least one of that item. Exit always lowers
 * it. InConvo reads the inConvo bool from the Player's child animator named cat-full, and Update
 * lowers a raised prompt once a conversation begins.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class NameDisplay : MonoBehaviour
{
    public string TextToDisplay;
    
    private bool IsUp;

    public string RequiresItem = string.Empty;
    
    public bool InConvo()
    {
        bool InConv = false;
        // Returns false when the Player has no child animator named cat-full; the first match
        // decides.
        Animator[] Anims = GameObject.Find("Player").GetComponentsInChildren<Animator>();
        foreach (Animator x in Anims)
        {
            if (x.gameObject.name == "cat-full")
            {
                InConv = x.GetBool("inConvo");
                break;
            }
        }
        
        return InConv;
    }

    
    public void ButtonDown()
    {
        // The search covers the parent and all its descendants, and only the first TalkButton
        // found is changed.
        Transform[] FamilyTrans = this.gameObject.transform.parent.GetComponentsInChildren<Transform>();
        foreach (Transform t in FamilyTrans)
        {
            if (t.name == "TalkButton")
            {
                t.GetComponent<Animator>().SetBool("TalkDown", true);
                t.GetComponent<Animator>().SetBool("TalkUp", false);
                this.IsUp = false;
                break;
            }
        }
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == GameObject.Find("Player") && !this.InConvo())
        {
            
            bool conditionsmet = false;
            if (RequiresItem != string.Empty)
            {
                Debug.Log("checking for item" + CurrentGameState.inventory[Item.GetItemByName(RequiresItem)]);
            }
            
            // An empty RequiresItem always passes; a set one with a count of zero leaves
            // conditionsmet false, so the prompt stays down.
            if (RequiresItem != string.Empty && CurrentGameState.inventory[Item.GetItemByName(RequiresItem)] > 0)
            {
                conditionsmet = true;
            }
            else if (RequiresItem == string.Empty)
            {
                conditionsmet = true;
            }
            
            if (conditionsmet)
            {
                Transform[] FamilyTrans = this.gameObject.transform.parent.GetComponentsInChildren<Transform>();
                foreach (Transform t in FamilyTrans)
                {
                    if (t.name == "TalkButton")
                    {
                        t.GetComponent<Animator>().SetBool("TalkUp", true);
                        t.GetComponent<Animator>().SetBool("TalkDown", false);
                        this.IsUp = true;
                        break;
                    }
                }
            }
        }
    }
    
    private void OnTriggerExit2D(Collider2D other)
    {
        // Lowers the prompt without checking conversation or item state.
        if (other.gameObject == GameObject.Find("Player") )
        {
            Transform[] FamilyTrans = this.gameObject.transform.parent.GetComponentsInChildren<Transform>();
            foreach (Transform t in FamilyTrans)
            {
                if (t.name == "TalkButton")
                {
                    t.GetComponent<Animator>().SetBool("TalkDown", true);
                    t.GetComponent<Animator>().SetBool("TalkUp", false);
                    break;
                }
            }
        }
    }
    
    
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // ButtonDown clears IsUp, so the down triggers are sent once per raise rather than every
        // frame.
        if (InConvo() && this.IsUp)
        {
            ButtonDown();
        }
    }
}
