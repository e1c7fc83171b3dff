/*
 * Shows body clothing on a cat sprite hierarchy. Start picks the controlling ancestor: the root
 * when it is "Player" or "sidekick", otherwise the object five levels up. For known player or
 * sidekick objects it then calls SetBodywear, which reads the equipped item name from the saved
 * combatants and swaps the sprites. Sprites come from Resources under "Sprites/Items/Body/" with
 * optional "-Fat", "-Back" and "-Tail" suffixes, and a tail sprite hides the cat's own tail
 * layers. Parent is assigned only in Start, so external calls to the public methods rely on Start
 * having run first.
 */
using UnityEngine;
using static Item;

public class Bodywear : MonoBehaviour
{
    public item.Body EquippedBodyItem;
    /// <summary>
    /// Item name used to build sprite paths; an empty string means nothing is equipped.
    /// </summary>
    public string EquippedBodywear = string.Empty;
    public bool ShouldFlip = true;
    private Transform Parent;
    public void GetPlayersBodywear()
    {
        foreach (CombatantFull.CatSave combatant in CurrentGameState.combatants)
        {
            // "Nugget" pairs with player-side parent names and "Sausage" with sidekick-side ones;
            // combatants matching neither leave EquippedBodywear unchanged, so a previous name
            // survives if no entry fits.
            if (combatant.Name == "Nugget")
            {
                if (Parent.name == "Player" ||
                    Parent.name == "CombatPlayer" ||
                    Parent.name == "playerCatPanel")
                {
                    if (combatant.EquippedBody != null)
                    {
                        EquippedBodywear = combatant.EquippedBody.Name;
                    }
                    else
                    {
                        EquippedBodywear = string.Empty;
                    }
                }
            }
            else if (combatant.Name == "Sausage")
            {
                if (Parent.name == "sidekick" ||
                    Parent.name == "CombatSidekick" ||
                    Parent.name == "sidekickPanel")
                {
                    if (combatant.EquippedBody != null)
                    {
                        EquippedBodywear = combatant.EquippedBody.Name;
                    }
                    else
                    {
                        EquippedBodywear = string.Empty;
                    }
                }
            }
        }
    }
    public void SetBodywear()
    {
        GetPlayersBodywear();
        SetBodyNoGet();
    }
    /// <summary>
    /// Applies EquippedBodywear as it stands without rereading the save, so a caller can set the
    /// field and call this directly.
    /// </summary>
    public void SetBodyNoGet()
    {
        GameObject CatBodyParent = null;
        GameObject BodywearBack = null;
        GameObject BodywearTail = null;
        GameObject TailBackground = null;
        GameObject TailRegular = null;
        GameObject TailPattern = null;
        // Children are matched by name anywhere under Parent; if two share a name, the last one
        // visited wins. "Bodywear-Back" and "Bodywear-Tail" are dereferenced without a null check,
        // so they must exist, while the three tail layers are optional.
        Transform[] childTransforms = Parent.GetComponentsInChildren<Transform>();
        foreach (Transform child in childTransforms)
        {
            if (child.name == "catContainer")
            {
                CatBodyParent = child.gameObject;
            }
            else if (child.name == "Bodywear-Back")
            {
                BodywearBack = child.gameObject;
            }
            else if (child.name == "Bodywear-Tail")
            {
                BodywearTail = child.gameObject;
            }
            else if (child.name == "tail")
            {
                TailRegular = child.gameObject;
            }
            else if (child.name == "tailPattern")
            {
                TailPattern = child.gameObject;
            }
            else if (child.name == "tailBackground")
            {
                TailBackground = child.gameObject;
            }
        }
        if (EquippedBodywear != string.Empty)
        {
            // The fat variant is chosen when the saved cat is "Fat" or, failing that, when the
            // PlayerSpritePicker four levels above this object reports FatCat; that ancestor must
            // carry the component whenever the first test is false.
            if (CurrentGameState.catSpecs.BodyType == "Fat" || transform.parent.transform.parent.transform.parent.transform.parent.GetComponent<PlayerSpritePicker>().FatCat)
            {
                // Fallback order, e.g. for "Vest": the front tries "Vest-Fat" then "Vest"; the
                // back tries "Vest-Back-Fat", then "Vest-Back", then clears.
                if (Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Fat") != null)
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Fat");

                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + string.Empty);
                }
                if (Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back" + "-Fat") != null)
                {
                    BodywearBack.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back" + "-Fat");
                }
                else if (Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back") != null)
                {
                    BodywearBack.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back");

                }
                else
                {
                    BodywearBack.GetComponent<SpriteRenderer>().sprite = null;
                }

            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + string.Empty);
                if (Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back") != null)
                {
                    BodywearBack.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Back");

                }
                else
                {
                    BodywearBack.GetComponent<SpriteRenderer>().sprite = null;
                }
            }
            // A "-Tail" sprite replaces the natural tail, so the tail, pattern and background
            // renderers are hidden; without one they are switched back on so hiding from an
            // earlier item does not persist.
            if (Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Tail") != null)
            {
                BodywearTail.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Body/" + EquippedBodywear + "-Tail");
                if (TailRegular != null)
                {
                    TailRegular.GetComponent<SpriteRenderer>().enabled = false;
                }
                if (TailBackground != null)
                {
                    TailBackground.GetComponent<SpriteRenderer>().enabled = false;
                }
                if (TailPattern != null)
                {
                    TailPattern.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            else
            {
                BodywearTail.GetComponent<SpriteRenderer>().sprite = null;
                if (TailRegular != null)
                {
                    TailRegular.GetComponent<SpriteRenderer>().enabled = true;
                }
                if (TailBackground != null)
                {
                    TailBackground.GetComponent<SpriteRenderer>().enabled = true;
                }
                if (TailPattern != null)
                {
                    TailPattern.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }
        else
        {
            // With nothing equipped, all clothing sprites are cleared and the natural tail is
            // restored.
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
            BodywearBack.GetComponent<SpriteRenderer>().sprite = null;
            BodywearTail.GetComponent<SpriteRenderer>().sprite = null;
            BodywearTail.GetComponent<SpriteRenderer>().sprite = null;
            if (TailRegular != null)
            {
                TailRegular.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (TailBackground != null)
            {
                TailBackground.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (TailPattern != null)
            {
                TailPattern.GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
    void Start()
    {
        Parent = transform.root;
        // Objects whose root is not "Player" or "sidekick" are expected to sit five levels below
        // the panel or combat object whose name identifies them.
        if (Parent.name != "Player" &&
            Parent.name != "sidekick")
        {
            Parent = transform.parent.transform.parent.transform.parent.transform.parent.transform.parent;
        }
        // Only these six parent names trigger the initial sprite setup; other objects keep their
        // current sprites until SetBodywear is called.
        if (Parent.name == "Player" ||
           Parent.name == "sidekick" ||
           Parent.name == "CombatPlayer" ||
           Parent.name == "CombatSidekick" ||
           Parent.name == "playerCatPanel" ||
           Parent.name == "sidekickPanel")
        {
            SetBodywear();
        }
    }
    void Update()
    {

    }
}
