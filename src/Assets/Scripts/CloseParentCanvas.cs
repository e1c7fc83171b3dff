/*
 * Closes menus by setting the "down" trigger on Animators. The target is either the grandparent of
 * this object, where every CloseOnTapAway also gets MenuOut cleared, or each object in
 * CloseSpecific. All four variants end with GameState.SaveGame. The bool overloads pass their flag
 * to GeneralFunctions.PlayerCatMove just before saving.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloseParentCanvas : MonoBehaviour {
    /// <summary>
    /// Objects that CloseSpecificMenus triggers. Entries with no Animator are passed over rather
    /// than stopping the loop.
    /// </summary>
    public List<GameObject> CloseSpecific = new List<GameObject>();

    public void Close(bool enableMove)
    {
        // The Animator is looked up two transforms above this one, so this component must sit
        // exactly two levels below the menu root.
        transform.parent.transform.parent.gameObject.GetComponent<Animator>().SetTrigger("down");
        foreach (CloseOnTapAway menu in transform.parent.parent.GetComponents<CloseOnTapAway>()) menu.MenuOut = false;
        GeneralFunctions.PlayerCatMove(enableMove);
        GameState.SaveGame();
    }

    public void Close()
    {
        transform.parent.transform.parent.gameObject.GetComponent<Animator>().SetTrigger("down");
        foreach (CloseOnTapAway menu in transform.parent.parent.GetComponents<CloseOnTapAway>()) menu.MenuOut = false;
        GameState.SaveGame();
    }

    public void CloseSpecificMenus()
    {
        foreach (GameObject menu in CloseSpecific)
        {
            if (menu.GetComponent<Animator>() != null)
                menu.GetComponent<Animator>().SetTrigger("down");
        }

        GameState.SaveGame();
    }

    public void CloseSpecificMenus(bool enableMove)
    {
        foreach (GameObject menu in CloseSpecific)
        {
            if (menu.GetComponent<Animator>() != null)
                menu.GetComponent<Animator>().SetTrigger("down");
        }
        GeneralFunctions.PlayerCatMove(enableMove);

        GameState.SaveGame();
    }

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
