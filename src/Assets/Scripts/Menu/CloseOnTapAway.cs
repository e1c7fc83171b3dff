/*
 * Closes a menu group when the player clicks outside it. Start gathers the child transforms marked
 * with KeepOpenOnTap as the clickable group, and the children whose names appear in
 * transformsToClose. SetOpen arms the check and freezes player movement. Update then calls Close
 * on a left click outside the group, which saves the game, restores movement and closes the
 * gathered transforms.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloseOnTapAway : MonoBehaviour
{
    public bool TopLevel;
    public bool MenuOut;
    public List<string> transformsToClose = new List<string>();
    private List<Transform> TransformsToClose = new List<Transform>();
    private List<Transform> TransformsInGroup = new List<Transform>();

    public void SetOpen()
    {
        MenuOut = true;
        GeneralFunctions.PlayerCatMove(false);
    }

    public void Close()
    {
        GameState.SaveGame();
        MenuOut = false;
        TopLevel = false;
        GeneralFunctions.PlayerCatMove(true);
        GeneralFunctions.CloseAll(TransformsToClose);
    }

    private void Start()
    {
        // Runs once, so children added after Start are never tracked. A name listed twice in
        // transformsToClose adds the same transform twice.
        foreach (var transform in gameObject.GetComponentsInChildren<Transform>())
        {
            if (transform.gameObject.GetComponent<KeepOpenOnTap>() != null)
            {
                TransformsInGroup.Add(transform);
            }
            foreach (var transToClose in transformsToClose)
            {
                if (transform.name == transToClose)
                {
                    TransformsToClose.Add(transform);
                }
            }
        }
    }
    private void Update()
    {
        // Nothing happens until SetOpen has set MenuOut.
        if (MenuOut && Input.GetMouseButtonDown(0) && GeneralFunctions.HideIfClickedOutsideResult(TransformsInGroup))
        {
            Close();
        }
    }
}
