/*
 * Turns a held left mouse button into movement input for the PlayerMobility on this object. Each
 * frame both inputs are cleared. While MovementAllowed is true and the button is held, they are
 * set from the screen-space offset from player to cursor, divided by 10 and clamped to length 35.
 * Start also gathers active objects carrying HoldButton or EventTrigger.
 */
using System.Collections.Generic;
using UnityEngine;
using EventTrigger=UnityEngine.EventSystems.EventTrigger;


public class MouseMove2D : MonoBehaviour
{
 
    public bool MovementAllowed = true;
    
    Vector3 mousePosition;
    Vector3 playerPosition;
    
    PlayerMobility mobility;
    
    List<Transform> Clickables = new List<Transform>();
    
    void GetAllClickables()
    {
        GameObject[] Current = UnityEngine.Object.FindObjectsOfType<GameObject>();
        foreach(GameObject go in Current)
        {
            if (go.activeInHierarchy)
            {
                if (go.GetComponent<HoldButton>() != null || go.GetComponent<HoldButton>() != null || go.GetComponent<EventTrigger>() != null)
                {
                    Clickables.Add(go.transform);
                }
            }
        }
    }
    
    void Start()
    {
        GetAllClickables();
        mobility = this.gameObject.transform.GetComponent<PlayerMobility>();
    }
    
    void Update()
    {
        // Clearing first means releasing the button stops the player on the next frame.
        mobility.inputHorizontal = 0f;
        mobility.inputVertical = 0f;
        // If the left mouse button is pressed...
        if (MovementAllowed == true)
        {
            if (Input.GetMouseButton(0))
            {
                mousePosition = Input.mousePosition;
                mousePosition.x -= Screen.width / 2;
                mousePosition.y -= Screen.height / 2;

                playerPosition = Camera.main.WorldToScreenPoint(transform.position);
                playerPosition.x -= Screen.width / 2;
                playerPosition.y -= Screen.height / 2;
                
                if((mousePosition - playerPosition).magnitude > 1f)
                {
                    // Example: a cursor 300 px right and 400 px above the player gives (30, 40),
                    // length 50, clamped to (21, 28). The Vector3 difference converts to Vector2,
                    // dropping z.
                    mobility.inputVertical = Vector2.ClampMagnitude((mousePosition-playerPosition)/10f, 35f).y;
                    mobility.inputHorizontal = Vector2.ClampMagnitude((mousePosition-playerPosition)/10f, 35f).x;
                }
            }
        }
    }
}
