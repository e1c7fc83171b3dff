/*
 * Shows or hides UI and combat pieces. ScaleUp activates this object's first child. The other
 * three methods find a named object and its descendant called CombatArea, then either deactivate
 * that descendant or toggle its CombatStarter.
 */
using UnityEngine;

public class ChangeChildScale : MonoBehaviour
{
    public void ScaleUp()
    {
        // Requires at least one child, since GetChild(0) throws otherwise.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void ScaleDown(string name)
    {
        Transform Combat = null;
        // Passing true includes inactive descendants, so a CombatArea hidden by ScaleDown is still
        // found. The named root must be active for GameObject.Find to return it. A CombatArea
        // descendant must also exist, or Combat stays null and the next line throws.
        foreach(Transform child in GameObject.Find(name).GetComponentsInChildren<Transform>(true))
        {
            if (child.name == "CombatArea")
            {
                Combat = child;
                break;
            }
        }
        Combat.gameObject.SetActive(false);
    }

    public void CombatInactive(string name)
    {
        Transform Combat = null;
        foreach(Transform child in GameObject.Find(name).GetComponentsInChildren<Transform>(true))
        {
            if (child.name == "CombatArea")
            {
                Combat = child;
                break;
            }
        }
        Combat.gameObject.GetComponent<CombatStarter>().enabled = false;
    }

    public void CombatActive(string name)
    {
        Transform Combat = null;
        foreach(Transform child in GameObject.Find(name).GetComponentsInChildren<Transform>(true))
        {
            if (child.name == "CombatArea")
            {
                Combat = child;
                break;
            }
        }
        Combat.gameObject.GetComponent<CombatStarter>().enabled = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
