/*
 * Places this object at the entry point for the level exit it arrived through. It finds the tagged
 * exit whose name equals CurrentGameState.PairedExit and the child named "StartPoint" under that
 * exit's first child. It then takes that point's layer, or Default when the point is on
 * LayerTransition. It moves the object and the follow camera there and clears PairedExit. When the
 * start point has a non-negative local x, it calls both flipper steps on "catContainer".
 */
using UnityEngine;
using UnityStandardAssets._2D;
using UnityEngine.SceneManagement;

// assigns the PC to its proper new area depending on which exit it used

public class PlayerPosition : MonoBehaviour
{
    public GameObject[] Exits;
    private Vector3 PositionToAssign;

    public void AssignPosition()
    {
        bool flipSign = false;
        // With no pending exit, for example on a scene loaded directly, nothing moves and flipSign
        // stays false, so no flip happens either.
        if (CurrentGameState.PairedExit != null)
        {
            Exits = GameObject.FindGameObjectsWithTag("LevelExit");

            foreach (GameObject Exit in Exits)
            {
                if (CurrentGameState.PairedExit == Exit.name)
                {
                    GameObject currentMap = Exit.transform.GetChild(0).gameObject;
                    GameObject StartPoint = null;
                    // If several children are named StartPoint, the last one visited sets both the
                    // layer and the position.
                    foreach (Transform child in currentMap.GetComponentsInChildren<Transform>())
                    {
                        if (child.name == "StartPoint")
                        {
                            StartPoint = child.gameObject;
                            if (LayerMask.LayerToName(child.gameObject.layer) != "LayerTransition")
                            {
                                gameObject.layer = child.gameObject.layer;
                            }
                            else
                            {
                                gameObject.layer = LayerMask.NameToLayer("Default");
                            }
                        }
                    }
                    PositionToAssign = new Vector3(StartPoint.transform.position.x, StartPoint.transform.position.y, 0f);
                    // The test uses local x relative to the exit's map, so x = 0 or 1.5 flips and
                    // -1.5 does not.
                    if (StartPoint.transform.localPosition.x >= 0)
                    {
                        flipSign = true;
                    }
                    // Clearing this stops later exits in the loop from matching, and makes later
                    // AssignPosition calls do nothing until a new exit is set.
                    CurrentGameState.PairedExit = null;
                    if (GameObject.Find("MainCameraPlayerFollow") != null)
                    {
                        // Only x and y jump; the camera keeps its own z depth.
                        GameObject.Find("MainCameraPlayerFollow").transform.position = new Vector3(PositionToAssign.x, PositionToAssign.y, GameObject.Find("MainCameraPlayerFollow").transform.position.z);
                    }
                    gameObject.transform.position = new Vector3(PositionToAssign.x, PositionToAssign.y, PositionToAssign.z);
                }
            }
        }
        if (flipSign == true)
        {
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                if (child.name == "catContainer")
                {
                    Debug.Log("flipping");
                    child.gameObject.GetComponent<PlayerSpritePicker>().flipper(0);
                    child.gameObject.GetComponent<PlayerSpritePicker>().flipper(1);
                }
            }
        }
    }

    void Start()
    {
        AssignPosition();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
