/*
 * Makes the head blink at random intervals while the parent body's Animator has no attack flag
 * set, and pauses the countdown during attacks.
 */
using UnityEngine;

public class BattlePlayerAnimationHead : MonoBehaviour
{
    float blinkTimer = 2;
    // Update is called once per frame
    void Update()
    {
        Animator anim = GetComponent<Animator>();
        Animator[] playerParent = GetComponentsInParent<Animator>();
        // GetComponentsInParent starts with this object's own Animator, so index 1 is the nearest
        // ancestor's.
        Animator parent = playerParent[1];

       

        if (!parent.GetBool("attack-pounce") && !parent.GetBool("attack-scratch") && !parent.GetBool("attack-bite"))
        {
            if (blinkTimer <= 0)
            {
                // The integer overload excludes the maximum, so the next wait is 2, 3 or 4
                // seconds; blink stays true for one frame.
                blinkTimer = Random.Range(2, 5);
                anim.SetBool("blink", true);
            }
            else
            {
                blinkTimer -= Time.deltaTime;
                anim.SetBool("blink", false);
            }
        }
   
    }
}
