using UnityEngine;


/*
Code to control the character and enemy animation. This code controls the character's body, and by extension whether certain
expressions are triggered on the face - though it doesn't control that final bit of the code.
*/
public class PlayerAnimationBody : MonoBehaviour
{
    public float inputHorizontal; // moving left and right - set by PlayerMobility by the Input Manager (or script if it's an enemy)
    public float inputVertical; //moving forward and back
    private GameObject face; //Casper's face
    private Animator animator; //the animator component on the body
    private float timer = 10f; // the amount of time he'll sit for when he gets bored
    private bool canTurn = true; // whether or not Casper can turn (used to stop him facing backwards during the bat animation)
    public bool IsPlayer; // whether this is Casper or not
    private float tailTimer = 5f; // timer for the tail flick
    private Vector2 walkDirection = new Vector2(); // direction if the player is an enemy
    private float batTimer;
    private bool isBat; // is the animation working?
    private bool fireBat; // is the trigger active?
    private float batSmileTimer = .6f; // how long he smiles for after being scared


    /// <summary>
    /// Sets batTimer to 0 so the next Update fires the bat animation straight away. This only has
    /// an effect while IsPlayer is set and the mode is not "combat".
    /// </summary>
    public void ActivateBat()
    {
        //sets the timer and activates whether the expression is being shown
        isBat = true;
        fireBat = true;
        batTimer = 0;
    }

    //changes Casper's expression
    public void ChangeExpression(string expression)
    {
        face.GetComponent<ExpressionHandler>().ChangeExpression(expression);
    }

    //changes Casper's expression, and then sets him back to neutral after a while.
    public void ChangeExpression(string expression, int maxTime)
    {
        face.GetComponent<ExpressionHandler>().ChangeExpression(expression, maxTime);
    }

    // Use this for initialization
    void Start()
    {
        // finds the face so that casper's expression can be brought up as needed
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.gameObject.name == "face")
            {
                face = child.gameObject;
            }
        }
        //finds the animator
        animator = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame. This changes the animations
    void Update()
    {
        //tail flicks
        if (tailTimer <= 0)
        {
            // The integer overload of Random.Range excludes the max, so the next flick comes after
            // 5 to 8 seconds. "tail" stays true for exactly one frame.
            tailTimer = Random.Range(5, 9);
            animator.SetBool("tail", true);
        }
        else
        {
            tailTimer -= Time.deltaTime;
            animator.SetBool("tail", false);
        }

        if (IsPlayer)
        {
            // if he's not in combat
            if (CurrentGameState.mode != "combat")
            {
                // the bat animation stuff
                if (isBat == true)
                {
                    batTimer -= Time.deltaTime;
                    // Fires once per ActivateBat. After this frame fireBat is false, so "bat" is
                    // cleared on the next frame, and Casper can't turn until batSmileTimer (0.6s)
                    // runs out.
                    if (fireBat == true && batTimer <= 0f)
                    {
                        fireBat = false;
                        // Resets the idle countdown so he doesn't sit straight after being scared.
                        timer = 10f;
                        animator.SetBool("bat", true);
                        canTurn = false;
                        batTimer = 0.1f;
                        batSmileTimer = .6f;
                    }
                    // make sure the animator's set back to false
                    else
                    {
                        animator.SetBool("bat", false);
                        batSmileTimer -= Time.deltaTime;
                        if (batSmileTimer < 0)
                        {
                            canTurn = true;
                            isBat = false;
                        }
                    }
                }
                // if he's walking
                if (CurrentGameState.InConvo == false && (inputVertical != 0f || inputHorizontal != 0f))
                {
                    //set the timer and make sure he's in the right animation state
                    timer = 10f;
                    animator.SetBool("isSit", false);
                    animator.SetBool("isRun", false);
                    animator.SetBool("isWalk", true);

                    //this turns him the right way
                    if (canTurn == true)
                    {
                        // Facing only changes on horizontal input: 1 for right, 0 for left. Purely
                        // vertical movement keeps the last facing.
                        if (inputHorizontal > 0)
                        {
                            animator.SetInteger("direction", 1);
                        }

                        if (inputHorizontal < 0)
                        {
                            animator.SetInteger("direction", 0);
                        }
                    }
                }
                // if he's not walking
                else
                {
                    //set animation to false
                    animator.SetBool("isRun", false);
                    animator.SetBool("isWalk", false);

                    // if he's not in combat or talking, start his idle timer
                    if (CurrentGameState.mode != "combat" && animator.GetBool("inConvo") == false)
                    {
                        // Once the countdown reaches 0, isSit stays true until walking input sets
                        // it back to false.
                        if (timer <= 0)
                        {
                            animator.SetBool("isSit", true);
                        }
                        else
                        {
                            timer -= Time.deltaTime;
                        }
                    }
                }
            }
        }
        else if (IsPlayer == false)
        {
            if (CurrentGameState.mode == "combat")
            {
                walkDirection = new Vector2(0f, 0f);
            }
            else if (GetComponentInParent<PlayerMobility>() != null)
            {
                // Enemies are driven by the parent's PlayerMobility.walkDirection rather than by
                // inputHorizontal and inputVertical.
                walkDirection = new Vector2(GetComponentInParent<PlayerMobility>().walkDirection.x, GetComponentInParent<PlayerMobility>().walkDirection.y);
                if (walkDirection.x != 0f || walkDirection.y != 0f)
                {
                    if (GetComponentInParent<PlayerMobility>().isRun == true)
                    {
                        animator.SetBool("isSit", false);
                        animator.SetBool("isWalk", false);
                        animator.SetBool("isRun", true);
                    }
                    else
                    {
                        animator.SetBool("isSit", false);
                        animator.SetBool("isRun", false);
                        animator.SetBool("isWalk", true);
                    }
                    if (walkDirection.x > 0)
                    {
                        animator.SetInteger("direction", 1);
                    }

                    if (walkDirection.x < 0)
                    {
                        animator.SetInteger("direction", 0);
                    }
                }
                else
                {
                    animator.SetBool("isRun", false);
                    animator.SetBool("isWalk", false);
                }
            }
        }
        // stops any possible animation issue whilst talking to him
        if (animator.GetBool("inConvo") == true)
        {
            animator.SetBool("isRun", false);
            animator.SetBool("isWalk", false);
        }
    }




}
