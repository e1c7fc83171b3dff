/*
 * Drives a cat customisation screen where each part's sprite type, pattern index, pattern colour
 * and background colour live in dictionaries keyed by the names in parts. UI callbacks edit the
 * entry for the part indexed by currentPart. partSelector records the requested part in tempPart,
 * fires a panel animation and retargets the camera, and partSelectorSwitchPart later commits
 * tempPart into currentPart. typeCycler and patternCycler only change an index and raise a flag,
 * and Update applies the new sprites on the next frame. Colour callbacks recolour the matching
 * child SpriteRenderer at once, and save packs the dictionaries into CurrentGameState.catSpecs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.U2D;

public class CatSpriteCustomizer : MonoBehaviour
{
    /// <summary>
    /// World x positions the four legs return to whenever the body type is not 1; body type 1
    /// offsets them from these values.
    /// </summary>
    float[] defaultLegPosition = new float[4];

    List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
    List<Sprite> spriteList = new List<Sprite>();

    /// <summary>
    /// Per-part sprite variant index, keyed by the names in parts and wrapped into
    /// 0..limits[part][0]-1 by typeCycler.
    /// </summary>
    Dictionary<string, int> partType = new Dictionary<string, int>();
    /// <summary>
    /// Per-part pattern index, wrapped into 0..limits[part][1]-1; it becomes the first segment of a
    /// pattern sprite name.
    /// </summary>
    Dictionary<string, int> patternType = new Dictionary<string, int>();
    /// <summary>
    /// Two counts per part: [0] is the number of sprite types and [1] the number of patterns, used
    /// by limitChecker as exclusive upper bounds.
    /// </summary>
    Dictionary<string, int[]> limits = new Dictionary<string, int[]>();
    Dictionary<string, Color> patternColor = new Dictionary<string, Color>();
    Dictionary<string, Color> backgroundColor = new Dictionary<string, Color>();

    /// <summary>
    /// Internal part keys. A key's index is the part number used by currentPart, tempPart and
    /// partSelector, and each key also matches a child GameObject name.
    /// </summary>
    string[] parts = new string[9];
    /// <summary>
    /// Labels shown on the editing text, in the same order as parts.
    /// </summary>
    string[] partsDisplay = new string[9];

    GameObject[] partsObjects = new GameObject[9];

    /// <summary>
    /// Either "Background" or "Pattern"; appended to a part key it names the child renderer that
    /// colour buttons recolour, for example "headPattern".
    /// </summary>
    string coloring;
    
    /// <summary>
    /// Index into parts, or 99 meaning no part is selected; any method that indexes parts with it
    /// needs a value from 0 to 8.
    /// </summary>
    int currentPart;
    /// <summary>
    /// Part requested by partSelector and committed into currentPart by partSelectorSwitchPart.
    /// </summary>
    public int tempPart;

    /// <summary>
    /// Direction segment of every sprite name built here; Start sets it to 0.
    /// </summary>
    int iDirection;
    int nDirection;
    /// <summary>
    /// Set by the cyclers and cleared by Update when it applies the change, so several edits in one
    /// frame produce a single sprite swap.
    /// </summary>
    bool typeChanging;
    bool patternChanging;
    bool colorChanging;

    void Start()
    {
        defaultLegPosition[0] = -0.373f;
        defaultLegPosition[1] = 0.041f;
        defaultLegPosition[2] = 0.587f;
        defaultLegPosition[3] = 0.979f;
        
        parts[0] = "head";
        parts[1] = "body";
        parts[2] = "tail";
        parts[3] = "legs1";
        parts[4] = "legs2";
        parts[5] = "legs3";
        parts[6] = "legs4";
        parts[7] = "ear1";
        parts[8] = "ear2";
        partsDisplay[0] = "Head";
        partsDisplay[1] = "Body";
        partsDisplay[2] = "Tail";
        partsDisplay[3] = "Leg 1";
        partsDisplay[4] = "Leg 2";
        partsDisplay[5] = "Leg 3";
        partsDisplay[6] = "Leg 4";
        partsDisplay[7] = "Ear 1";
        partsDisplay[8] = "Ear 2";

        // i walks in step with parts, so partsObjects[k] is the scene object named parts[k], or
        // null if Find has no active match.
        int i = 0;
        foreach (string part in parts)
        {
            partsObjects[i] = GameObject.Find(parts[i]);
            i++;
        }

        // Head has 1 type and 6 patterns, so its type index wraps back to 0 on every step.
        limits.Add("head", new int[]{1,6});
        limits.Add("body", new int[]{3,5});
        limits.Add("tail", new int[]{3,4});
        limits.Add("legs1", new int[]{2,4});
        limits.Add("legs2", new int[]{2,4});
        limits.Add("legs3", new int[]{2,4});
        limits.Add("legs4", new int[]{2,4});
        limits.Add("ear1", new int[]{4,4});
        limits.Add("ear2", new int[]{4,4});

        i = 0;
        // The per-part dictionaries are filled only when the Colour-White button is found.
        // Starting colours come from the White and Black5 button images, so the button highlighted
        // later matches the rendered colour.
        if (GameObject.Find("Colour-White") != null)
        {
            Color originalColor = GameObject.Find("Colour-White").GetComponent<Image>().color;
            Color originalPatternColor = GameObject.Find("Colour-Black5").GetComponent<Image>().color;
            // Every part starts at type 0 and pattern 0.
            for (i = 0; i < parts.Length; i++)
            {
                partType.Add(parts[i], 0);
                patternType.Add(parts[i], 0);
                patternColor.Add(parts[i], originalPatternColor);
                backgroundColor.Add(parts[i], originalColor);
            }

            i = 0;
            for (i = 0; i < parts.Length; i++)
            {
                //  Coloring other backgrounds and patterns
                GameObject.Find(parts[i] + "Background").GetComponent<SpriteRenderer>().color = new Color(originalColor.r,originalColor.g,originalColor.b,originalColor.a);
                GameObject.Find(parts[i] + "Pattern").GetComponent<SpriteRenderer>().color = new Color(originalPatternColor.r,originalPatternColor.g,originalPatternColor.b,originalPatternColor.a);
            }
        }

        // 99 means nothing is selected yet, so the first partSelector call with a real part takes
        // the "up" branch.
        currentPart = 99;
        typeChanging = false;
        patternChanging = false;
        coloring = "Background";
        iDirection = 0;
        // Every sprite under this Resources folder is loaded once, and spriteChanger later looks
        // them up by name in spriteList.
        string catDir = "Sprites/Cats/Nugget";
        Sprite[] sprites = Resources.LoadAll<Sprite>(catDir);

        foreach (Sprite sprite in sprites)
        {
            spriteList.Add(sprite);
        }

        // Without arguments, GetComponentsInChildren skips inactive children and includes any
        // renderer on this object itself, so only renderers active at Start can be retargeted
        // later.
        SpriteRenderer[] spritesRenderer = gameObject.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer spriteRendererEach in spritesRenderer)
        {
            spriteRenderers.Add(spriteRendererEach);
        }
    }

    /// <summary>
    /// Swaps the outline, background and pattern sprites of the current part to match its type and
    /// pattern index, then repositions the legs when the body was changed. Names follow
    /// catline-{part}-{type}-{direction}, catback-{part}-{type}-{direction} and
    /// {pattern}-{part}-{type}-{direction}. For body type 1, pattern 2 and direction 0 these give
    /// "catline-body-1-0", "catback-body-1-0" and "2-body-1-0".
    /// </summary>
    void typeChanger(int direction, List<Sprite> spriteList, List<SpriteRenderer> sprites, Dictionary<string, int> patternType, Dictionary<string, int> partType)
    {
        foreach (SpriteRenderer renderer in sprites)
        {
            if (renderer.gameObject.name == parts[currentPart])
            {
                spriteChanger("catline-" + parts[currentPart] + "-" + partType[parts[currentPart]] + "-" + direction, renderer, spriteList);
                
                // For each renderer named exactly after the part, this inner scan finds its
                // Background and Pattern counterparts anywhere among the collected renderers.
                foreach (SpriteRenderer patternRenderer in sprites)
                {
                    if (patternRenderer.gameObject.name == parts[currentPart] + "Background")
                    {
                        spriteChanger("catback-" + parts[currentPart] + "-" + partType[parts[currentPart]] + "-" + direction, patternRenderer, spriteList);
                    }

                    if (patternRenderer.gameObject.name == parts[currentPart] + "Pattern")
                    {
                        spriteChanger(patternType[parts[currentPart]] + "-" + parts[currentPart] + "-" + partType[parts[currentPart]] + "-" + direction, patternRenderer, spriteList);
                    }
                }
            }
        }

        // Body type 1 spreads the legs, moving legs1 and legs4 0.15 outward and legs2 and legs3
        // 0.1 outward. For example, legs1 goes to -0.373 - 0.15 = -0.523. Only x changes, and the
        // world position is written.
        if (currentPart == 1 && partType[parts[currentPart]] == 1)
        {
            Transform[] allTransforms = GetComponentsInChildren<Transform>();

            foreach (Transform eachPart in allTransforms)
            {
                if (eachPart.name == "legs1")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[0] - 0.15f, eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs2")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[1] - 0.1f, eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs3")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[2] + 0.1f, eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs4")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[3] + 0.15f, eachPart.transform.position.y);
                }
            }
        }

        // Any other body type puts every leg back at its default x, so switching away from type 1
        // undoes the spread.
        if (currentPart == 1 && partType[parts[currentPart]] != 1)
        {
            Transform[] allTransforms = GetComponentsInChildren<Transform>();

            foreach (Transform eachPart in allTransforms)
            {
                if (eachPart.name == "legs1")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[0], eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs2")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[1], eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs3")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[2], eachPart.transform.position.y);
                }

                else if (eachPart.name == "legs4")
                {
                    eachPart.transform.position = new Vector2(defaultLegPosition[3], eachPart.transform.position.y);
                }
            }
        }
    }

    /// <summary>
    /// Assigns the first sprite whose name equals bodyPart; when none matches, the renderer keeps
    /// its current sprite.
    /// </summary>
    void spriteChanger(string bodyPart, SpriteRenderer renderer, List<Sprite> bodySprites)
    {
        foreach (Sprite sprite in bodySprites)
        {
            if (sprite.name == bodyPart)
            {
                renderer.sprite = sprite;
                break;
            }
        }
    }

    /// <summary>
    /// Swaps only the current part's pattern sprite, using the same name format as typeChanger's
    /// pattern branch, and reapplies the stored pattern colour.
    /// </summary>
    void patternChanger(int direction, List<Sprite> spriteList, List<SpriteRenderer> renderers, Dictionary<string, int> patternType, Dictionary<string, int> partType)
    {
        foreach (SpriteRenderer renderer in renderers)
        {
            if (renderer.gameObject.name == parts[currentPart] + "Pattern")
            {
                spriteChanger(patternType[parts[currentPart]] + "-" + parts[currentPart] + "-" + partType[parts[currentPart]] + "-" + direction, renderer, spriteList);
                renderer.color = patternColor[parts[currentPart]];
            }
        }
        
    }

    /// <summary>
    /// Only fires the switchColour trigger; the coloring mode itself is changed in coloringDisplay.
    /// </summary>
    public void coloringSelector()
    {
        GameObject.Find("EditCanvas").GetComponent<Animator>().SetTrigger("switchColour");
    }

    /// <summary>
    /// Toggles between the two modes, refreshes the button highlights for the new mode and shows
    /// its name in upper case on the picker label.
    /// </summary>
    public void coloringDisplay()
    {
        if (coloring == "Background")
        {
            coloring = "Pattern";
        }

        else if (coloring == "Pattern")
        {
            coloring = "Background";
        }

        colorReset();
        GameObject.Find("ColourPickerText").GetComponent<Text>().text = coloring.ToUpper();
    }

    /// <summary>
    /// Hides every button outline, then lights each one whose Image colour equals the current
    /// part's stored colour for the active mode. It indexes parts with currentPart, so that value
    /// must be 0 to 8.
    /// </summary>
    public void colorReset()
    {
        // Both colours share RGB and differ only in alpha, so assigning effectColor shows or hides
        // an outline without changing its hue.
        Color outlineOff = new Color(0.992f, 0.820f, 0.349f, 0f);
        Color outlineOn = new Color(0.992f, 0.820f, 0.349f, 1f);

        // The result also holds the panel itself; entries without an Outline are skipped below.
        Transform[] colorButtons = GameObject.Find("PanelColourButtons").GetComponentsInChildren<Transform>();

        foreach (Transform colorButton in colorButtons)
        {
            if (colorButton.gameObject.GetComponent<Outline>() != null)
            {
                colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOff;

                if (coloring == "Background")
                {
                    if (backgroundColor[parts[currentPart]] == colorButton.gameObject.GetComponent<Image>().color)
                    {
                        colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOn;
                    }
                }

                else if (coloring == "Pattern")
                {
                    if (patternColor[parts[currentPart]] == colorButton.gameObject.GetComponent<Image>().color)
                    {
                        colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOn;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a colour-button click. The EventSystem's selected object is taken as the clicked
    /// button, and its outline is the only one lit. Its Image colour is stored for the current part
    /// and mode and applied to that part's renderer.
    /// </summary>
    public void colourChanger()
    {
        Color outlineOff = new Color(0.992f, 0.820f, 0.349f, 0f);
        Color outlineOn = new Color(0.992f, 0.820f, 0.349f, 1f);

        Transform[] colorButtons = GameObject.Find("PanelColourButtons").GetComponentsInChildren<Transform>();

        foreach (Transform colorButton in colorButtons)
        {
            if (colorButton.gameObject.GetComponent<Outline>() != null)
            {
                colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOff;
            }
        }

        EventSystem.current.currentSelectedGameObject.GetComponent<Outline>().effectColor = outlineOn;
        Color changingColor = EventSystem.current.currentSelectedGameObject.GetComponent<Image>().color;
        if (coloring == "Pattern")
        {
            patternColor[parts[currentPart]] = new Color(changingColor.r,changingColor.g,changingColor.b,changingColor.a);
        }
        else
        {
            backgroundColor[parts[currentPart]] = new Color(changingColor.r,changingColor.g,changingColor.b,changingColor.a);
        }

        Debug.Log(parts[currentPart] + coloring + " " + changingColor);
        Debug.Log(GameObject.Find(parts[currentPart] + coloring).GetComponent<SpriteRenderer>().color);
        

        // The renderer name is the part plus the mode, for example "tailBackground"; only the
        // first match is recoloured.
        foreach (SpriteRenderer renderer in spriteRenderers)
        {
            if (renderer.gameObject.name == parts[currentPart] + coloring)
            {
                renderer.color = changingColor;
                break;
            }
        }
    }

    /// <summary>
    /// Updates the editing label and the colour-button highlights for the incoming part, then
    /// commits tempPart into currentPart. It relies on tempPart being set first, as partSelector
    /// does. Reselecting the same part, such as 3 to 3, leaves the label alone, but highlights are
    /// still refreshed for any part other than 99.
    /// </summary>
    public void partSelectorSwitchPart()
    {
        if (currentPart == 99 && tempPart == 99)
        {
            //It shouldn't do anything if it's transitioning from 99 to 99
        }

        else if (currentPart == 99 && tempPart != 99)
        {
            GameObject.Find("EditingTextPart").GetComponent<Text>().text = (partsDisplay[tempPart]).ToUpper();
        }

        else if (currentPart != 99 && tempPart == 99)
        {
            GameObject.Find("EditingTextPart").GetComponent<Text>().text = "NONE";
        }

        else if (currentPart != 99 && tempPart != 99 && currentPart != tempPart)
        {
            GameObject.Find("EditingTextPart").GetComponent<Text>().text = (partsDisplay[tempPart]).ToUpper();
        }

        // Same highlighting as colorReset, but keyed by tempPart because currentPart is only
        // updated at the end.
        if (tempPart != 99)
        {
            Color outlineOff = new Color(0.992f, 0.820f, 0.349f, 0f);
            Color outlineOn = new Color(0.992f, 0.820f, 0.349f, 1f);
            Transform[] colorButtons = GameObject.Find("PanelColourButtons").GetComponentsInChildren<Transform>();

            foreach (Transform colorButton in colorButtons)
            {
                if (colorButton.gameObject.GetComponent<Outline>() != null)
                {
                    colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOff;

                    if (coloring == "Background")
                    {
                        if (backgroundColor[parts[tempPart]] == colorButton.gameObject.GetComponent<Image>().color)
                        {
                            colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOn;
                        }
                    }
                    
                    else if (coloring == "Pattern")
                    {
                        if (patternColor[parts[tempPart]] == colorButton.gameObject.GetComponent<Image>().color)
                        {
                            colorButton.gameObject.GetComponent<Outline>().effectColor = outlineOn;
                        }
                    }
                }
            }

        }

        currentPart = tempPart;
    }

    /// <summary>
    /// Plays the click sound, records the requested part in tempPart, and picks the panel animation
    /// and camera target from the old and new selection; currentPart is not changed here.
    /// </summary>
    public void partSelector(int part)
    {
        // Calling release after start lets FMOD free the instance once the sound stops.
        FMOD.Studio.EventInstance click = FMODUnity.RuntimeManager.CreateInstance(GameObject.Find("EditCanvas").GetComponent<FMODUnity.StudioEventEmitter>().Event);
        click.start();
        click.release();
        
        tempPart = part;

        // From none to a part fires "up" and follows that part, and from a part to none fires
        // "down" and follows Player. From one part to another fires "switch", and reselecting the
        // same part does nothing.
        if (currentPart == 99 && part == 99)
        {
            //It shouldn't do anything if it's transitioning from 99 to 99
        }
        
        else if (currentPart == 99 && part != 99)
        {
            GameObject.Find("EditCanvas").GetComponent<Animator>().SetTrigger("up");
            Camera.main.gameObject.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = GameObject.Find(parts[part]).transform;
        }

        else if (currentPart != 99 && part == 99)
        {
            GameObject.Find("EditCanvas").GetComponent<Animator>().SetTrigger("down");
            Camera.main.gameObject.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = GameObject.Find("Player").transform;
        }

        else if (currentPart != 99 && part != 99 && currentPart != part)
        {
            GameObject.Find("EditCanvas").GetComponent<Animator>().SetTrigger("switch");
            Camera.main.gameObject.GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = GameObject.Find(parts[part]).transform;
        }
    }

    /// <summary>
    /// Adds i to the current part's type and wraps it. Body has 3 types, so 2 + 1 becomes 0 and 0 -
    /// 1 becomes 2. The sprite swap happens in the next Update.
    /// </summary>
    public void typeCycler(int i)
    {
        partType[parts[currentPart]] += i;
        partType[parts[currentPart]] = limitChecker(partType[parts[currentPart]], limits[parts[currentPart]][0]);
        typeChanging = true;
    }

    /// <summary>
    /// Wraps the same way against the pattern count; tail has 4 patterns, so 3 + 1 gives 0.
    /// </summary>
    public void patternCycler(int i)
    {
        patternType[parts[currentPart]] += i;
        patternType[parts[currentPart]] = limitChecker(patternType[parts[currentPart]], limits[parts[currentPart]][1]);
        patternChanging = true;
    }

    /// <summary>
    /// Stores the customised cat under the name Nugget in the shared game state, passing the four
    /// dictionaries, and starts the Fader transition.
    /// </summary>
    public void save()
    {
        
        Debug.Log(partType["body"]);
        CurrentGameState.catSpecs = new cat("Nugget", partType, patternType, patternColor, backgroundColor);
        GameObject.Find("Fader").GetComponent<Animator>().SetTrigger("Transition");
    }

    /// <summary>
    /// Wraps an index into 0..incrementLimit-1 for steps of one. A value at or past the limit
    /// becomes 0, and a negative value becomes incrementLimit - 1. Larger jumps are not reduced
    /// modulo, so limit 4 with place 6 gives 0.
    /// </summary>
    int limitChecker(int place, int incrementLimit)
    {
        if (place >= incrementLimit)
        {
            place = 0;
        }

        if (place < 0)
        {
            place = incrementLimit - 1;
        }

        return place;
    }

    /// <summary>
    /// Each flag is cleared before its change is applied, so a frame with several cycler calls
    /// applies only the final indices.
    /// </summary>
    void Update()
    {
        if (typeChanging == true)
        {
            typeChanging = false;
            typeChanger(iDirection, spriteList, spriteRenderers, patternType, partType);
        }

        if (patternChanging == true)
        {
            patternChanging = false;
            patternChanger(iDirection, spriteList, spriteRenderers, patternType, partType);
        }
    }
}
