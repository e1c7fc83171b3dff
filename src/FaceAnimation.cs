/*
 * Drives a periodic blink on the face Animator. A countdown timer holds the "blink" bool on for
 * about a quarter second, then rearms to a random whole-second delay. While blinking, it passes
 * the loaded expression sprites to the grandparent's PlayerSpritePicker every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Animations;


/// <summary>
/// The FaceAnimation class blinks the face of the character every 2-5 seconds.
/// </summary>
public class FaceAnimation : MonoBehaviour {

    private float blinkTimer;
    private Animator faceAnimation;
    private List<Sprite> expressionList = new List<Sprite>();

    // Use this for initialization
    void Start()
    {
        blinkTimer = 2;
        faceAnimation = GetComponent<Animator>();
        foreach (Sprite s in Resources.LoadAll<Sprite>("Sprites/Cats/Expressions"))
        {
            expressionList.Add(s);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Past zero the timer keeps counting down through the blink window; for example, at -0.1
        // the bool is set, and only after dropping below -0.25 does the next branch rearm.
        if (blinkTimer <= 0 && blinkTimer >= -0.25)
        {
            faceAnimation.SetBool("blink", true);
            blinkTimer = blinkTimer - Time.deltaTime;
        }
        else if (blinkTimer <= 0)
        {
            // The int overload of Random.Range excludes its max, so the next delay is 2, 3 or 4
            // seconds.
            blinkTimer = Random.Range(2, 5);
            faceAnimation.SetBool("blink", false);
        }
        else
        {
            blinkTimer = blinkTimer - Time.deltaTime;
        }

        if (faceAnimation.GetBool("blink"))
        {
            this.transform.parent.transform.parent.GetComponent<PlayerSpritePicker>().faceChanger("blink", expressionList, 0);
        }
    }
}
