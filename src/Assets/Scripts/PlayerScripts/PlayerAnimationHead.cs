using UnityEngine;

/*
Sets Casper's sitting expression
*/
public class PlayerAnimationHead : MonoBehaviour
{
    //stores the parent animator
    private Animator parentAnimator;
    //timer to fix an animation bug
    private float sitTimer = 1.7f;

    private float batTimer;

    // Use this for initialization
    void Start()
    {
        // The search starts at the parent, so the Animator is taken from the parent or one of its
        // ancestors. This object must have a parent.
        parentAnimator = transform.parent.GetComponentInParent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (batTimer > 0f)
        {
            batTimer -= Time.deltaTime;
        }
        // an attempt to fix an animation issue when he sits, sometimes his neutral expression changes to the sitting expression
        // this just makes sure its the neutral expression by default
        if (parentAnimator.GetBool("isSit") == true)
        {
            sitTimer -= Time.deltaTime;
        }
        else
        {
            sitTimer = 1.7f;
            parentAnimator.SetBool("sitting", false);
        }
        // "sitting" is only raised after isSit has been true for 1.7 seconds in a row. Any frame
        // without isSit restarts the wait and clears it.
        if (parentAnimator.GetBool("isSit") == true && sitTimer < 0f)
        {
            parentAnimator.SetBool("sitting", true);
        }
    }
}
