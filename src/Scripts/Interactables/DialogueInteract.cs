/*
 * Starts a conversation with this object when the player enters its trigger and OnTrigger is set,
 * or when Interaction is called directly. It freezes player movement, turns both characters toward
 * a marker halfway between them and points the camera at that marker. It zooms in when CameraZoom
 * is set and broadcasts OnUse to this object's hierarchy.
 */
using UnityEngine;

public class DialogueInteract : Interactable
{
    public bool OnTrigger;
    public bool PostCombat;
    public bool CameraZoom = true;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The player is identified by comparing against the object named Player.
        if (OnTrigger && other.gameObject == GameObject.Find("Player"))
        {
            Interaction();
        }
    }

    public override void Interaction()
    {
        // The TempConvoFocus marker acts as a lock: while it exists, further interactions do
        // nothing.
        if (GameObject.Find("TempConvoFocus") == null)
        {
                
                var p_marker = GameObject.Find("Player");
                var t_marker = new GameObject();
                t_marker.name = "TempConvoFocus";
                // This is the halfway point, so a player at x 2 and this object at x 6 give x 4.
                Vector3 midpoint = p_marker.transform.position + (0.5f)*(this.transform.position - p_marker.transform.position);

                p_marker.GetComponentInChildren<PlayerMobility>().enabled = false;
                t_marker.transform.position = new Vector3(midpoint.x, midpoint.y, midpoint.z); 
                // The player gets flipper(1) when the marker lies to its right and flipper(0)
                // otherwise. This object, if it has a PlayerSpritePicker, gets the opposite value.
                if (t_marker.transform.position.x > p_marker.transform.position.x)
                {
                    p_marker.GetComponentInChildren<PlayerSpritePicker>().flipper(1);
                    if (this.GetComponentInChildren<PlayerSpritePicker>() != null)
                    {
                        this.GetComponentInChildren<PlayerSpritePicker>().flipper(0);
                    }
                }
                else
                {
                    p_marker.GetComponentInChildren<PlayerSpritePicker>().flipper(0);
                    if (this.GetComponentInChildren<PlayerSpritePicker>() != null)
                    {
                        this.GetComponentInChildren<PlayerSpritePicker>().flipper(1);
                    }
                }

                if (CameraZoom)
                {
                    GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("convoIn", true);
                    GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("convoOut", false);
                }

                GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = t_marker.transform;
                Debug.Log("sending use");

                // DontRequireReceiver lets the broadcast pass without error when no component
                // handles OnUse; the player's transform is sent as the argument.
                this.gameObject.BroadcastMessage("OnUse", GameObject.Find("Player").transform, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
