/*
 * Lets a scene object apply a world change tracked by a boolean in CurrentGameState.GeneralChanges
 * under GeneralChangesID. Interaction plays "take", activates ActiveOnGet, lowers child talk
 * buttons and can set a dialogue variable. ReceiveItem grants an item and note, flips the flag and
 * calls CheckState, which destroys DestroyOnTrue objects once the flag is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PixelCrushers.DialogueSystem;

public class GeneralChangesManager : Interactable
{
    public string ChangeType, GeneralChangesID;
    public bool DefaultState, Switch, Interactable;
    public string NeedsTask, NeedsItem, SetsTask;
    public GameObject ActiveOnGet;

    public string GivesNote;
    public string GivesItemName;
    public int GivesItemCount = 1;
    public string SetsVariableTrue = string.Empty;


    public override void Interaction()
    {
        GetComponent<Animator>().SetTrigger("take");
        if (ActiveOnGet != null)
        {
            ActiveOnGet.SetActive(true);
        }

        // GetComponentsInChildren also returns this object's own Transform; every match named
        // TalkButton is switched to its down state.
        foreach (Transform trans in gameObject.GetComponentsInChildren<Transform>())
        {
            if (trans.name == "TalkButton")
            {
                trans.GetComponent<Animator>().SetBool("TalkDown", true);
                trans.GetComponent<Animator>().SetBool("TalkUp", false);
            }
        }

        if (SetsVariableTrue != string.Empty)
        {
            DialogueLua.SetVariable(SetsVariableTrue, true);
        }
    }


    /// <summary>
    /// Builds a new dictionary instead of editing while enumerating, marking the note named
    /// GivesNote as held and copying other values, then opens the notes canvas and freezes player
    /// movement.
    /// </summary>
    public void ReceiveNote()
    {
        Dictionary<INote, bool> newNoteDictionary = new Dictionary<INote, bool>();
        INote newNoteToo = null;

        foreach (KeyValuePair<INote, bool> pair in CurrentGameState.Notes)
        {
            if (pair.Key.getName() == this.GivesNote)
            {
                newNoteDictionary.Add(pair.Key, true);
                newNoteToo = pair.Key;
            }
            else
            {
                newNoteDictionary.Add(pair.Key, pair.Value);
            }
        }
        CurrentGameState.Notes.Clear();
        CurrentGameState.Notes = newNoteDictionary;

        GameObject.Find("NotesCanvas").GetComponent<Animator>().SetTrigger("up");
        GameObject.Find("Player").GetComponentInChildren<PlayerMobility>().enabled = false;
        NoteButton[] NoteButtons = GameObject.Find("NotesSelectPanel").GetComponentsInChildren<NoteButton>();
        foreach (NoteButton nobu in NoteButtons)
        {
            // Each button's Name is resolved through a new ConcreteNote and compared by name with
            // the granted note.
            if (new ConcreteNote().GetNote(nobu.Name).getName() == newNoteToo.getName())
            {
                nobu.SelectNote();
            }
        }
    }

    public void ReceiveItem()
    {
        // An empty GivesItemName or GivesNote skips that reward, but the flag below still flips.
        if (GivesItemName != string.Empty)
        {
            Item.item.AddItem(GivesItemName, GivesItemCount);
            GameObject g = (GameObject)Instantiate(Resources.Load("Tools/NotificationText"));
            g.GetComponent<Text>().text = GivesItemName + " x" + GivesItemCount;
            g.transform.SetParent(GameObject.Find("NotificationCanvas").transform, false);
        }

        if (GivesNote != string.Empty)
        {
            ReceiveNote();
        }


        // Toggles rather than sets, so a second call turns the change back off.
        CurrentGameState.GeneralChanges[GeneralChangesID] = !CurrentGameState.GeneralChanges[GeneralChangesID];
        CheckState();
    }

    public void CheckState()
    {
        bool state = CurrentGameState.GeneralChanges[GeneralChangesID];

        if (ChangeType == "DestroyOnTrue" && state == true)
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Checking in Awake removes already-applied objects as the scene loads.
    /// </summary>
    void Awake()
    {
        CheckState();
    }

    // Use this for initialization
    protected override void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
