using UnityEngine;
using UnityStandardAssets._2D;
using UnityEngine.SceneManagement;


/*
This script controls the way characters move, and has a few modes which
alter movement. A few might be buggy or a bit odd - not used much aside from
the player and cat enemies.
*/

public class PlayerMobility : MonoBehaviour
{

    public float speed; //how fast they move - set in the inspector
    /// <summary>
    /// Start overwrites this with speed. Chasing doubles it and other modes fall back to it.
    /// </summary>
    public float originalSpeed; // same as above

    public bool isPlayer; //are they the player?
    public float inputVertical; // moving forward and back
    public float inputHorizontal; //moving left and right
    private float walkTimer; // timer for AI
    public bool isRun; // running (not used)
    public bool isMove; // moving
    private Vector2 tetherOrigin = new Vector2(); // the point they come back to if they wander off a bit
    private Vector2 relativePosition = new Vector2(); // the point they head to relative to the player
    public Vector2 walkDirection = new Vector2(); // the direction they head
    public Vector2 PointToHeadTo = new Vector2(); // the point they head towards
    public string mode; // how they move when its controlled by the AI
    public string originalMode; // the original mode they use
    public int tetherRadius; // the radius they can walk out from the tether origin
    private bool tetherStop; // whether they've hit the tether from one side
    public bool IsEnemy = true; // if they're an enemy or not
    public bool SymmetricFlipper; // whether the object flips left to right when moving
    /// <summary>
    /// Set from the CircleCollider2D radius, cast to int, so the decimals are dropped. For example,
    /// a radius of 0.9 gives 0 and disables chasing.
    /// </summary>
    private int AttackPlayer; // the distance from the player this object is aggressive to the player from (0 is inactive)
    public GameObject FlipException; // any other gameobject needing to be flipped.
    public GameObject Player; // the player GameObject

    /// <summary>
    /// Only the first child named "cat-full" is reset. OnDisable sets inConvo on it so the body
    /// stays idle while movement is off.
    /// </summary>
    private void OnEnable()
    {
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name == "cat-full")
            {
                child.gameObject.GetComponent<Animator>().SetBool("inConvo", false);
                child.gameObject.GetComponent<Animator>().SetBool("isSit", false);
                break;
            }
        }
        if (isPlayer == true)
        {
            // FindCamera() seemed to cause issues with the title screen and its main camera, but this thing has been rewritten since then.
            FindCamera();
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
    }

    /// <summary>
    /// Only acts when the follow camera isn't already targeting this object. It then plays the
    /// camera container's convoOut state and removes any TempConvoFocus object.
    /// </summary>
    public void FindCamera()
    {
        if (GameObject.Find("MainCameraPlayerFollow") != null && GameObject.Find("MainCameraPlayerFollow").GetComponent<Camera2DFollow>().target != gameObject.transform)
        {
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("convoOut", true);
            GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("convoIn", false);
            GameObject.Find("MainCameraPlayerFollow").GetComponent<Camera2DFollow>().target = gameObject.transform;
            if (GameObject.Find("TempConvoFocus") != null)
            {
                Destroy(GameObject.Find("TempConvoFocus"));
            }
        }
    }

    private void OnDisable()
    {
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            if (child.name == "cat-full")
            {
                child.gameObject.GetComponent<Animator>().SetBool("inConvo", true);
                child.gameObject.GetComponent<Animator>().SetBool("isWalk", false);
                child.gameObject.GetComponent<Animator>().SetBool("isRun", false);
                child.gameObject.GetComponent<Animator>().SetTrigger("idle");
                break;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        walkTimer = 0f;
        isRun = false;
        originalSpeed = speed;
        originalMode = mode;
        // finds the player object for enemies to track
        Player = GameObject.Find("Player");
        if (GetComponent<CircleCollider2D>() != null)
        {
            AttackPlayer = (int)GetComponent<CircleCollider2D>().radius;
        }
        else
        {
            AttackPlayer = 0;
        }
        if (tetherRadius != 0)
        {
            tetherOrigin = new Vector2(transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// Unknown strings leave walkDirection unchanged. Diagonals aren't normalised, so their force
    /// is about 1.41 times that of a straight move.
    /// </summary>
    public void changeDirection(string changeTo)
    {
        // takes a command to set the direction the character walks in
        if (changeTo == "stop")
        {
            walkDirection = new Vector2(0f, 0f);
        }
        if (changeTo == "random")
        {
            // The integer Random.Range gives -1, 0 or 1 on each axis. That makes (0,0), a standing
            // still result, a 1 in 9 chance.
            walkDirection = new Vector2(Random.Range(-1, 2), Random.Range(-1, 2));
        }
        if (changeTo == "reverse")
        {
            walkDirection = new Vector2(-walkDirection.x, -walkDirection.y);
        }
        if (changeTo == "reverseHorizontal")
        {
            walkDirection = new Vector2(-walkDirection.x, walkDirection.y);
        }
        if (changeTo == "reverseVertical")
        {
            walkDirection = new Vector2(walkDirection.x, -walkDirection.y);
        }
        if (changeTo == "up")
        {
            walkDirection = new Vector2(0f, 1f);
        }
        if (changeTo == "down")
        {
            walkDirection = new Vector2(0f, -1f);
        }
        if (changeTo == "left")
        {
            walkDirection = new Vector2(-1f, 0f);
        }
        if (changeTo == "right")
        {
            walkDirection = new Vector2(1f, 0f);
        }
        if (changeTo == "upLeft")
        {
            walkDirection = new Vector2(-1f, 1f);
        }
        if (changeTo == "upRight")
        {
            walkDirection = new Vector2(1f, 1f);
        }
        if (changeTo == "downLeft")
        {
            walkDirection = new Vector2(-1f, -1f);
        }
        if (changeTo == "downRight")
        {
            walkDirection = new Vector2(1f, -1f);
        }
    }

    /// <summary>
    /// relativePosition is the position minus the origin, so each axis moves against its sign.
    /// Exactly at the origin no branch matches and the direction is kept.
    /// </summary>
    private void headToOrigin()
    {
        // uses the AI tether to tell this enemy how to head back and forth along the x and y axis

        if (relativePosition.x > 0 && relativePosition.y > 0)
        {
            changeDirection("downLeft");
        }

        else if (relativePosition.x > 0 && relativePosition.y < 0)
        {
            changeDirection("upLeft");
        }

        else if (relativePosition.x < 0 && relativePosition.y > 0)
        {
            changeDirection("downRight");
        }

        else if (relativePosition.x < 0 && relativePosition.y < 0)
        {
            changeDirection("upRight");
        }

        else if (relativePosition.x == 0 && relativePosition.y > 0)
        {
            changeDirection("down");
        }

        else if (relativePosition.x == 0 && relativePosition.y < 0)
        {
            changeDirection("up");
        }

        else if (relativePosition.x < 0 && relativePosition.y == 0)
        {
            changeDirection("right");
        }

        else if (relativePosition.x > 0 && relativePosition.y == 0)
        {
            changeDirection("left");
        }
    }

    /// <summary>
    /// The vector isn't normalised, so the force grows with the distance to the point.
    /// </summary>
    public void headToPoint()
    {
        // sets a new relative position for the enemy so they can track coordinates if they need to
        walkDirection = new Vector2(relativePosition.x, relativePosition.y);
    }

    private void HeadToTarget(GameObject Target)
    {
        // This isn't normalised either, so the pull toward the target grows with distance.
        walkDirection = new Vector2(Target.transform.position.x - transform.position.x, Target.transform.position.y - transform.position.y);
    }

    public void TakeOneStep(string direction)
    {
        // makes the enemy take one step, used by the solving code
        changeDirection(direction);
        // In the default mode the enemy stops once walkTimer drops below 0, which gives about one
        // second of walking.
        walkTimer = 1f;
    }

    void FixedUpdate()

    {
        float tempSpeed = speed;

        if (isPlayer == true)
        {
            // Input is copied to the first child named "cat-full" or "Lost Dog". That child needs
            // a PlayerAnimationBody.
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                if (child.name == "cat-full" || child.name == "Lost Dog")
                {
                    child.gameObject.GetComponent<PlayerAnimationBody>().inputHorizontal = inputHorizontal;
                    child.gameObject.GetComponent<PlayerAnimationBody>().inputVertical = inputVertical;
                    break;
                }
            }

            if (inputHorizontal == 0 && inputVertical == 0)
            {
                isMove = false;
            }
            else
            {
                isMove = true;
            }

        }


        if (isPlayer == false)
        {
            //the AI
            if (Player == null)
            {
                Player = GameObject.Find("Player");
            }
            if (AttackPlayer > 0 && Player != null)
            {
                Vector2 distance = new Vector2(transform.position.x - Player.transform.position.x, transform.position.y - Player.transform.position.y);
                Vector2 distanceToOrigin = new Vector2(transform.position.x - tetherOrigin.x, transform.position.y - tetherOrigin.y);
                // Within the collider-derived radius, enemies chase at twice originalSpeed.
                // Non-enemies just walk toward the player.
                if (distance.magnitude < AttackPlayer)
                {
                    if (IsEnemy == false)
                    {
                        mode = "ToPlayer";
                    }
                    else
                    {
                        mode = "ChasePlayer";
                        tempSpeed = originalSpeed * 2;
                    }
                }
                else
                {
                    mode = originalMode;
                    tempSpeed = originalSpeed;
                }
                // in case they've moved off too far
                if (tetherRadius != 0 && distanceToOrigin.magnitude > AttackPlayer)
                {
                    mode = originalMode;
                    tempSpeed = originalSpeed;
                }
            }
            if (mode == "random")
            {
                if (walkTimer <= 0)
                {
                    // Gives a whole-number duration of 1 to 3 seconds.
                    walkTimer = Random.Range(1, 4);
                    changeDirection("random");
                }
            }
            else if (mode == "randomStop")
            {
                if (walkTimer <= 0)
                {
                    walkTimer = Random.Range(1, 4);
                    if (Random.Range(0, 2) == 0)
                    {
                        changeDirection("stop");
                    }
                    else
                    {
                        changeDirection("random");
                    }
                }

            }
            else if (mode == "backAndForth")
            {
                // Guarantees a non-zero x so the reversal every 15 seconds has something to flip.
                if (walkDirection.x == 0)
                {
                    walkDirection = new Vector2(1, walkDirection.y);
                }
                if (walkTimer <= 0)
                {
                    walkTimer = 15f;
                    changeDirection("reverseHorizontal");
                }
            }
            else if (mode == "randomTether")
            {
                relativePosition = new Vector2(transform.position.x - tetherOrigin.x, transform.position.y - tetherOrigin.y);
                // Compares squared lengths to avoid a square root. For example, with tetherRadius
                // 3 the enemy is outside once x²+y² > 9.
                if (((relativePosition.x * relativePosition.x) + (relativePosition.y * relativePosition.y)) > (tetherRadius * tetherRadius))
                {
                    if (walkTimer <= 0)
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            walkTimer = Random.Range(1, 4);
                            changeDirection("stop");
                        }
                        else
                        {
                            // Random.Range(1, 2) on ints always returns 1.
                            walkTimer = Random.Range(1, 2);
                            headToOrigin();
                        }
                    }
                }
                else
                {
                    if (walkTimer <= 0)
                    {
                        walkTimer = Random.Range(1, 4);
                        if (Random.Range(0, 2) == 0)
                        {
                            changeDirection("stop");
                        }
                        else
                        {
                            changeDirection("random");
                        }
                    }
                }
            }
            else if (mode == "ToPlayer")
            {
                HeadToTarget(Player);
            }
            else if (mode == "HeadToPoint")
            {
                relativePosition = new Vector2(PointToHeadTo.x - transform.position.x, PointToHeadTo.y - transform.position.y);
                // The point counts as reached within 0.05 on each axis.
                if (Mathf.Abs(relativePosition.x) < .05f && Mathf.Abs(relativePosition.y) < .05f)
                {
                    changeDirection("stop");
                }
                else
                {
                    headToPoint();
                }
            }
            else if (mode == "ChasePlayer")
            {
                // Uses the player's current position every physics step.
                relativePosition = new Vector2(Player.transform.position.x - transform.position.x, Player.transform.position.y - transform.position.y);
                headToPoint();
            }
            else
            {
                // Strict < 0, so this also ends a TakeOneStep after its 1 second.
                if (walkTimer < 0)
                {
                    changeDirection("stop");
                }
            }
            if (SymmetricFlipper == true)
            {
                if (walkDirection.x > 0)
                {
                    // -x/x is -1 for any positive x, so moving right gives scale.x -1 and moving
                    // left gives +1. When x is 0 the last scale is kept.
                    transform.localScale = new Vector3(-walkDirection.x / walkDirection.x, 1, 1);
                    if (FlipException != null)
                    {
                        FlipException.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
                    }
                }
                if (walkDirection.x < 0)
                {
                    transform.localScale = new Vector3(walkDirection.x / walkDirection.x, 1, 1);
                    if (FlipException != null)
                    {
                        FlipException.transform.localScale = new Vector3(transform.localScale.x, 1, 1);
                    }
                }
            }
            inputHorizontal = walkDirection.x;
            inputVertical = walkDirection.y;
            // This runs in FixedUpdate, so Time.deltaTime is the fixed timestep.
            walkTimer -= Time.deltaTime;
        }
        if (GetComponent<Rigidbody2D>() != null)
        {
            // The forces follow the object's local axes, so rotating the object rotates its
            // movement. The force scales with the input magnitude and tempSpeed.
            GetComponent<Rigidbody2D>().AddForce(gameObject.transform.up * inputVertical * tempSpeed);
            GetComponent<Rigidbody2D>().AddForce(gameObject.transform.right * inputHorizontal * tempSpeed);
        }
    }
}
