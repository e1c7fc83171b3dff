/*
 * Builds and maintains a layered cat sprite rig. On Start, custom cats load their sprite folder
 * and expressions and record every child SpriteRenderer. The player cat is then assembled from the
 * stored cat specs (line, background and pattern sprites plus pattern and background colors),
 * while other cats pick each part by Name. flipper mirrors the rig by negating x scale, shifts the
 * parent by the collider offset, and swaps head, ears, face and headwear to the matching side.
 * Outside combat, Update watches the animator's direction value and calls flipper when it changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpritePicker : MonoBehaviour
{
    /// <summary>
    /// Folder under Sprites/Cats, and for non-player cats the prefix of each part sprite name.
    /// </summary>
    public string Name;
    /// <summary>
    /// Current facing: 0 ends with a positive x scale and 1 with a negative one.
    /// </summary>
    public int iDirection;
    private int nDirection;
    private int faceState;
    /// <summary>
    /// Set in Awake only for the player; otherwise it stays null and flipper skips the head
    /// pattern.
    /// </summary>
    private cat PlayerCat;
    public bool isPlayer;
    public bool isCustom = true;
	public bool FatCat;
    private float[] defaultLegPosition = new float[4];

    /// <summary>
    /// Filled once in Start, so renderers added to the rig later are not included.
    /// </summary>
    private List<SpriteRenderer> spriteRendererList = new List<SpriteRenderer>();
    private List<Sprite> spriteList = new List<Sprite>();
    private List<Sprite> expressionList = new List<Sprite>();
    private Dictionary<string, Color> patternColor = new Dictionary<string, Color>();
    private Dictionary<string, Color> backgroundColor = new Dictionary<string, Color>();
    private string coloring = "Pattern";
    /// <summary>
    /// Part order used by index throughout. The catMaker loops cover indexes 0 to 8, so
    /// headContainer is never visited.
    /// </summary>
    private string[] makerCycle = new string[10] { "head", "body", "tail", "legs1", "legs2", "legs3", "legs4", "ear1", "ear2", "headContainer" };



    /// <summary>
    /// Assigns the first sprite whose name equals bodyPart; with no match, the renderer keeps its
    /// current sprite.
    /// </summary>
    private void spriteChanger(string bodyPart, SpriteRenderer thing, List<Sprite> bodySprites)
    {
        foreach (Sprite thisSprite in bodySprites)
        {
            if (thisSprite.name == bodyPart)
            {
                thing.sprite = thisSprite;
                break;
            }
        }
    }
    /// <summary>
    /// Looks exactly three levels down for objects named face and picks the sprite named
    /// expression-{expression}-{direction}, for example expression-smile-1.
    /// </summary>
    public void faceChanger(string expression, List<Sprite> ExpressionList, int direction)
    {
        foreach (Transform child in transform)
        {
            foreach (Transform child2 in child.transform)
            {
                foreach (Transform child3 in child2.transform)
                {
                    if (child3.gameObject.name == "face")
                    {
                        foreach (Sprite thisSprite in ExpressionList)
                        {
                            if (thisSprite.name == "expression-" + expression + "-" + direction)
                            {
                                child3.gameObject.GetComponent<SpriteRenderer>().sprite = thisSprite;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// For part i, sets the line, background and pattern renderers from names such as
    /// catline-head-2-0, catback-head-2-0 and 3-head-2-0. Here 3 is the pattern type, 2 the part
    /// type and 0 the direction.
    /// </summary>
    private void typeChanger(int direction, Dictionary<string, int> patternType, Dictionary<string, int> partType, List<Sprite> spriteList, int i)
    {
        SpriteRenderer[] BigList = gameObject.GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer part in BigList)
		{
			if (part.gameObject.name == makerCycle[i])
			{
				spriteChanger("catline-" + makerCycle[i] + "-" + partType[makerCycle[i]] + "-" + direction, part, spriteList);
			}
			if (part.gameObject.name == (makerCycle[i] + "Background"))
			{
				spriteChanger("catback-" + makerCycle[i] + "-" + partType[makerCycle[i]] + "-" + direction, part, spriteList);
			}
			if (part.gameObject.name == (makerCycle[i] + "Pattern"))
			{
				spriteChanger(patternType[makerCycle[i]] + "-" + makerCycle[i] + "-" + partType[makerCycle[i]] + "-" + direction, part, spriteList);
			}
		}
        // When the body (index 1) is type 1 or FatCat is set, the legs spread on local x by -0.15,
        // -0.1, +0.1 and +0.15. The shift is relative, so each such call moves them again.
        if (i == 1 && (partType[makerCycle[i]] == 1 || FatCat))
        {
            int flipScale = 1;
            Transform[] BigerList = gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform part in BigerList)
            {
                if (part.name == "legs1")
                {
                    part.transform.localPosition = new Vector3(part.transform.localPosition.x + (-.15f * flipScale), part.transform.localPosition.y, part.transform.localPosition.z);
                }
                else if (part.name == "legs2")
                {
                    part.transform.localPosition = new Vector3(part.transform.localPosition.x + (-.1f * flipScale), part.transform.localPosition.y, part.transform.localPosition.z);
                }
                else if (part.name == "legs3")
                {
                    part.transform.localPosition = new Vector3(part.transform.localPosition.x + (.1f * flipScale), part.transform.localPosition.y, part.transform.localPosition.z);
                }
                else if (part.name == "legs4")
                {
                    part.transform.localPosition = new Vector3(part.transform.localPosition.x + (.15f * flipScale), part.transform.localPosition.y, part.transform.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// Non-player variant: sets the first renderer named after part i to Name-part-0, always the
    /// side-0 sprite.
    /// </summary>
    private void typeChanger(string Name, int Direction, List<Sprite> SpriteList, List<SpriteRenderer> spriteRendererList, int i)
    {
        foreach (SpriteRenderer part in spriteRendererList) //spriteRendererList is list of part with sprite renderer
        {
            if (part.gameObject.name == makerCycle[i])
            {
                spriteChanger(Name + "-" + makerCycle[i] + "-" + 0, part, SpriteList);
                break;
            }
        }
    }
    //flip character depending on direction
    public void flipper(int Direction)
    {
        GameObject Headwear = null;
        GameObject Head = null;
        GameObject hPattern = null;
        GameObject hBackground = null;
        GameObject Face = null;
        GameObject earOne = null;
        GameObject earTwo = null;
        string HeadwearName = string.Empty;
        foreach (Transform part in gameObject.GetComponentsInChildren<Transform>())
        {
            if (part.name == "Headwear")
            {
                Headwear = part.gameObject;
                if(Headwear.GetComponent<SpriteRenderer>().sprite != null){
                    HeadwearName = Headwear.GetComponent<SpriteRenderer>().sprite.name;
                    // Drops the final character, which is the side digit, so the other side can be
                    // loaded; for example, cap0 becomes cap and later cap1.
                    HeadwearName = HeadwearName.Remove(HeadwearName.Length - 1);
                }
            }
            else if (part.name == "head")
            {
                Head = part.gameObject;
            }
            else if (part.name == "headPattern")
            {
                hPattern = part.gameObject;
            }
            else if (part.name == "headBackground")
            {
                hBackground = part.gameObject;
            }
            else if (part.name == "face")
            {
                Face = part.gameObject;
            }
            else if (part.name == "ear1Container")
            {
                earOne = part.gameObject;
            }
            else if (part.name == "ear2Container")
            {
                earTwo = part.gameObject;
            }
        }
        int flipZ = 1;
        // Direction 1 forces a negative x scale and 0 a positive one, so flipZ is -1 only when the
        // sign must change. Any other value leaves flipZ at 1: the scale stays put and only the
        // side sprites refresh.
        if (Direction == 1)
        {
            if (gameObject.transform.localScale.x > 0)
            {
                flipZ = -1;
            }
            else
            {
                flipZ = 1;
            }

            if (gameObject.GetComponent<CapsuleCollider2D>() != null)
            {
                // The parent moves by the collider's x offset times flipZ. For example, with
                // offset.x 0.2 while facing positive, the parent moves 0.2 to the right as the
                // scale turns negative.
                transform.parent.transform.position = new Vector3(transform.parent.transform.position.x - (gameObject.GetComponent<CapsuleCollider2D>().offset.x * flipZ), transform.parent.transform.position.y, transform.parent.transform.position.z);
            }
        }
        else if (Direction == 0)
        {
            if (gameObject.transform.localScale.x > 0)
            {
                flipZ = 1;
            }
            else
            {
                flipZ = -1;
            }
            if (gameObject.GetComponent<CapsuleCollider2D>() != null)
            {
                transform.parent.transform.position = new Vector3(transform.parent.transform.position.x + (gameObject.GetComponent<CapsuleCollider2D>().offset.x * flipZ), transform.parent.transform.position.y, transform.parent.transform.position.z);
            }
        }



        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * flipZ, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        // A positive scale uses the side-0 sprites. A negative scale uses side 1 and sets head and
        // ears to -1 local x scale, cancelling the parent's mirror for those parts, and moves the
        // face from -0.09 to +0.09.
        if (transform.localScale.x > 0)
        {
            if (!isPlayer && Head != null)
            {
                Head.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Cats/" + Name + "/" + Name + "-head-0");
            }
            if (Head != null)
                Head.transform.localScale = new Vector3(1, 1, 1);
            if (hPattern != null && PlayerCat != null)
            {
                // Head pattern sprites always come from the Nugget folder regardless of Name; for
                // example, pattern 3 with head type 2 gives 3-head-2-0.
                hPattern.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Cats/Nugget/" + PlayerCat.PatternType["head"] + "-head-" + PlayerCat.PartType["head"] + "-" + 0);
            }
            if (earOne != null)
                earOne.transform.localScale = new Vector3(1f, 1f, 1f);
            if (earTwo != null)
                earTwo.transform.localScale = new Vector3(1f, 1f, 1f);
            if (Headwear != null)
                Headwear.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + HeadwearName + "0");
            if (Face != null)
            {
                Face.transform.localPosition = new Vector3(-.09f, Face.transform.localPosition.y, Face.transform.localPosition.z);
            }
        }
        else if (transform.localScale.x < 0)
        {
            if (!isPlayer && Head != null)
            {
                Head.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Cats/" + Name + "/" + Name + "-head-1");
            }
            if (Head != null)
                Head.transform.localScale = new Vector3(-1f, 1f, 1f);
            if (hPattern != null && PlayerCat != null)
            {
                hPattern.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Cats/Nugget/" + PlayerCat.PatternType["head"] + "-head-" + PlayerCat.PartType["head"] + "-" + 1);
            }
            if (earOne != null)
                earOne.transform.localScale = new Vector3(-1f, 1f, 1f);
            if (earTwo != null)
                earTwo.transform.localScale = new Vector3(-1f, 1f, 1f);
            if (Face != null)
                Face.transform.localPosition = new Vector3(.09f, Face.transform.localPosition.y, Face.transform.localPosition.z);
            if (Headwear != null)
                Headwear.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Items/Headwear/" + HeadwearName + "1");
        }
    }
    private void patternChanger(int direction, List<Sprite> spriteList, List<SpriteRenderer> spriteRendererList, Dictionary<string, int> patternType, Dictionary<string, int> partType, int i)
    {
        foreach (SpriteRenderer part in spriteRendererList) //spriteRendererList is just a list of part with SpriteRenderer
        {
            if (part.gameObject.name == (makerCycle[i] + "Pattern"))
            {
                spriteChanger((patternType[makerCycle[i]]) + "-" + makerCycle[i] + "-" + partType[makerCycle[i]] + "-" + direction, part, spriteList);
            }
        }
    }
    /// <summary>
    /// Tints each listed renderer named part plus coloring (for example headPattern) with that
    /// part's color; a key missing from newPartColor throws.
    /// </summary>
    public void colorChange(Dictionary<string, Color> newPartColor, List<SpriteRenderer> spriteRendererList, int i, string coloring = "Pattern")
    {
        foreach (SpriteRenderer thisSprite in spriteRendererList)
        {
            if (thisSprite.gameObject.name == (makerCycle[i] + coloring))
            {
                thisSprite.color = newPartColor[makerCycle[i]];
            }
        }
    }

    /// <summary>
    /// Assembles the player cat at direction 0 from PlayerCat, then flips it to iDirection.
    /// PlayerCat must be set (Awake) and the lists filled (Start) first.
    /// </summary>
    void catMaker()
    {
        // Clearing first stops the Add calls below from throwing on duplicate keys if the cat is
        // rebuilt.
        patternColor.Clear();
        backgroundColor.Clear();
        for (int i = 0; i < 9; i++)
        {
            patternChanger(0, spriteList, spriteRendererList, PlayerCat.PatternType, PlayerCat.PartType, i);
            typeChanger(0, PlayerCat.PatternType, PlayerCat.PartType, spriteList, i);
        }
        for (int i = 0; i < 9; i++)
        {
            // Each stored color is four floats read as red, green, blue and alpha.
            patternColor.Add(makerCycle[i], new Color(PlayerCat.PatternColor[makerCycle[i]][0], PlayerCat.PatternColor[makerCycle[i]][1], PlayerCat.PatternColor[makerCycle[i]][2], PlayerCat.PatternColor[makerCycle[i]][3]));
        }
        for (int i = 0; i < 9; i++)
        {
            backgroundColor.Add(makerCycle[i], new Color(PlayerCat.BackgroundColor[makerCycle[i]][0], PlayerCat.BackgroundColor[makerCycle[i]][1], PlayerCat.BackgroundColor[makerCycle[i]][2], PlayerCat.BackgroundColor[makerCycle[i]][3]));
        }
        for (int i = 0; i < 9; i++)
        {
            colorChange(patternColor, spriteRendererList, i, coloring);
        }
        // The shared coloring field is switched for the background pass and set back to Pattern
        // afterwards.
        coloring = "Background";
        for (int i = 0; i < 9; i++)
        {
            colorChange(backgroundColor, spriteRendererList, i, coloring);
        }
        coloring = "Pattern";
        flipper(iDirection);
    }
    private void catMaker(string Name, int Direction)
    {
        for (int i = 0; i < 9; i++)
        {
            typeChanger(Name, Direction, spriteList, spriteRendererList, i);
        }
        flipper(Direction);
    }
    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so the player's specs are in place before catMaker reads them.
        if (isPlayer)
        {
            PlayerCat = CurrentGameState.catSpecs;
        }

    }
    void Start()
    {
        defaultLegPosition[0] = -.373f;
        defaultLegPosition[1] = .041f;
        defaultLegPosition[2] = .587f;
        defaultLegPosition[3] = .979f;
        // Non-custom cats skip building and keep their prefab sprites, but Update still flips
        // them.
        if (isCustom)
        {
            foreach (Sprite thing in Resources.LoadAll<Sprite>("Sprites/Cats/" + Name))
            {
                spriteList.Add(thing);
            }
            foreach (SpriteRenderer SR in gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
                spriteRendererList.Add(SR);
            }
            foreach (Sprite thing in Resources.LoadAll<Sprite>("Sprites/Cats/Expressions"))
            {
                expressionList.Add(thing);
            }
            if (isPlayer)
            {
                catMaker();
            }
            else
            {
                catMaker(Name, iDirection);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
		// No flipping is done during combat.
		if(CurrentGameState.mode != "combat"){
			Animator fullAnim = null;
			Animator animOther = null;
			// Prefers the Animator on cat-full and otherwise falls back to the last Animator
			// found.
			foreach (Animator PieceOfAnimation in gameObject.GetComponentsInChildren<Animator>())
			{
				animOther = PieceOfAnimation;
				if (PieceOfAnimation.gameObject.name == "cat-full")
				{
					fullAnim = PieceOfAnimation;
				}
			}
			if (fullAnim == null)
			{
				fullAnim = animOther;
			}
			nDirection = fullAnim.GetInteger("direction");
			// flipper runs only when the direction changes, not every frame.
			if (iDirection != nDirection)
			{
				iDirection = nDirection;
				flipper(iDirection);
			}
		}
    }
}
