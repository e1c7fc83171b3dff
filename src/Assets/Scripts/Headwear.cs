/*
 * Shows the headwear sprite for one of two cats on this object's SpriteRenderer. Start picks a
 * reference Transform: the scene root, or, under CharacterMenu, the ancestor five levels up. Only
 * when that Transform has one of six known names does Start call SetHeadwear. SetHeadwear copies
 * the equipped headwear name from the matching combatant, then loads a Resources sprite suffixed
 * -0 or -1 by an ancestor's x scale. SetHeadwearNoGet skips that lookup and reads the scale of a
 * catContainer descendant instead.
 */
using UnityEngine;

public class Headwear : MonoBehaviour {
    /// <summary>
    /// An empty string means no headwear, and both setters then clear the sprite.
    /// </summary>
    public string EquippedHeadwear = string.Empty;
    public Item.item.Headwear EquippedHeadwearItem;
    Transform Parent;

    public bool ShouldFlip = true;
    // Use this for initialization
    void Start () {
        Parent = transform.root;
        if (Parent.name == "CharacterMenu")
        {
            Parent = transform.parent.transform.parent.transform.parent.transform.parent.transform.parent;
        }
        if (Parent.name == "Player" || Parent.name == "sidekick" || Parent.name == "CombatPlayer" || Parent.name == "CombatSidekick" || Parent.name == "playerCatPanel" || Parent.name == "sidekickPanel")
        {
            SetHeadwear();
        }

    }

    public void GetPlayersHeadwear()
    {
        foreach (CombatantFull.CatSave cat in CurrentGameState.combatants)
        {
            // A Nugget entry updates the name only under player-side parents, and a Sausage entry
            // only under sidekick-side parents. If no cat matches, EquippedHeadwear keeps its
            // previous value.
            if (cat.Name == "Nugget")
            {
                if (Parent.name == "Player" || Parent.name == "CombatPlayer" || Parent.name == "playerCatPanel")
                {
                    if (cat.EquippedHeadwear != null)
                        EquippedHeadwear = cat.EquippedHeadwear.Name;
                    else
                        EquippedHeadwear = string.Empty;
                }
            }

            if (cat.Name == "Sausage")
            {
                if (Parent.name == "sidekick" || Parent.name == "CombatSidekick" || Parent.name == "sidekickPanel")
                {
                    if (cat.EquippedHeadwear != null)
                        EquippedHeadwear = cat.EquippedHeadwear.Name;
                    else
                        EquippedHeadwear = string.Empty;
                }
            }
        }
    }

    public void SetHeadwear()
    {
        GetPlayersHeadwear();

        if (EquippedHeadwear != string.Empty)
        {
            // Only exact scales of 1 or -1 choose a sprite, so a value such as 0.5 leaves the
            // current sprite unchanged. The fifth ancestor is used here even when Parent came from
            // transform.root.
            if (transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.localScale.x == 1)           
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + EquippedHeadwear + "-0");                        
            else if (transform.parent.transform.parent.transform.parent.transform.parent.transform.parent.localScale.x == -1)
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + EquippedHeadwear + "-1");
        }
        else
            GetComponent<SpriteRenderer>().sprite = null;

    }

    public void SetHeadwearNoGet()
    {
        if (EquippedHeadwear != string.Empty)
        {            
            Debug.Log(Parent.name);
            GameObject catContainer = null;

            // GetComponentsInChildren includes Parent itself and walks the hierarchy depth-first.
            // The first Transform named catContainer is the one taken.
            foreach (Transform item in Parent.GetComponentsInChildren<Transform>())
            {
                if (item.name == "catContainer")
                {
                    catContainer = item.gameObject;
                    break;
                }
            }

            // Unlike SetHeadwear, only the sign of the scale matters here: 0.5 picks -0 and -2
            // picks -1. A zero scale leaves the sprite as it is.
            if (catContainer.transform.localScale.x > 0)
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + EquippedHeadwear + "-0");
            else if (catContainer.transform.localScale.x < 0)
                GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + EquippedHeadwear + "-1");
        }
        else
            GetComponent<SpriteRenderer>().sprite = null;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
