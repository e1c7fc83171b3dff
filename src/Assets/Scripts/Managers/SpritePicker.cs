/*
 * Dresses a multi-part cat from the sprite sheet loaded from "Sprites/Cats/" + Name. Start
 * collects the sprites and the SpriteRenderers on this object and its children, then applies
 * direction 0. Update polls the Animator's "direction" integer and swaps every part's sprite when
 * that value changes. For example, with Name "Tabby" and direction 2, the renderer on a child
 * named head gets the sprite named "Tabby-head-2".
 */
using System.Collections.Generic;
using UnityEngine;

public class SpritePicker : MonoBehaviour
{

    public string Name;
    /// <summary>
    /// Direction currently applied. Update compares the Animator's value against it to avoid
    /// reassigning sprites every frame.
    /// </summary>
    private int iDirection;
    private int nDirection;

    List<SpriteRenderer> sprites = new List<SpriteRenderer>();
    List<Sprite> spriteList = new List<Sprite>();

    /// <summary>
    /// Linear search by sprite name. The first match wins and ends the search, and with no match
    /// the renderer keeps whatever sprite it had.
    /// </summary>
    void spriteChanger(string bodyPart, SpriteRenderer thing, List<Sprite> bodySprites) {
        foreach (Sprite body in bodySprites)
            if (body.name == bodyPart)
            {
                thing.sprite = body;
                break;
            }
    }
    void directionChanger(int direction, List<Sprite> spriteList, List<SpriteRenderer> sprites) {
        // Parts are recognised only by their GameObject's name, and renderers whose names are not
        // in this set are left untouched.
        foreach (SpriteRenderer theSprite in sprites)
        {
            if (theSprite.gameObject.name == "body")
            {
                this.spriteChanger(Name + "-body-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "head")
            {
                this.spriteChanger(Name + "-head-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "tail")
            {
                this.spriteChanger(Name + "-tail-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "legs1") {
                this.spriteChanger(Name + "-legs1-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "legs2")
            {
                this.spriteChanger(Name + "-legs2-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "legs3")
            {
                this.spriteChanger(Name + "-legs3-" + direction, theSprite, spriteList);
            }
            if (theSprite.gameObject.name == "legs4")
            {
                this.spriteChanger(Name + "-legs4-" + direction, theSprite, spriteList);
            }
        }
    }
    void Start()
    {
        // Starting at 0 means the first frame shows the direction-0 sprites, and Update reapplies
        // only once the Animator reports a different value.
        this.iDirection = 0;
        string path = "Sprites/Cats/" + Name;
        Sprite[] bodySprites = Resources.LoadAll<Sprite>(path);
        foreach (Sprite b in bodySprites) {
            this.spriteList.Add(b);
        }

        // This includes a renderer on this object itself, if it has one.
        SpriteRenderer[] renderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer renderer in renderers)
        {
            this.sprites.Add(renderer);
        }


        this.directionChanger(this.iDirection, this.spriteList, this.sprites);

    }

    // Update is called once per frame
    void Update()
    {
        // Looked up every frame. The first Animator found on this object or its children drives
        // the direction.
        this.nDirection = this.GetComponentInChildren<Animator>().GetInteger("direction");
        if (this.iDirection != this.nDirection) {
            this.iDirection = this.nDirection;
            this.directionChanger(this.iDirection, this.spriteList, this.sprites);
        }

    }
}
