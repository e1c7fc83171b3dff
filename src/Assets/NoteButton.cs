using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class NoteButton : MonoBehaviour
{
    // the note's name in NoteFactory
    public string Name;
    public Text NoteName;
    public Text NoteBody;

    // shows the note's name and body
    public void SelectNote()
    {
        INote note = new ConcreteNote().GetNote(Name);
        NoteName.text = note.getName();
        NoteBody.text = note.getBody();
        ListNote();
    }

    // lists the note once it has been received
    void ListNote()
    {
        string name = new ConcreteNote().GetNote(Name).getName();
        bool received = CurrentGameState.Notes.Any(pair => pair.Value && pair.Key.getName() == name);
        GetComponentInChildren<Text>().text = received ? name : "???";
        GetComponent<Button>().interactable = received;
    }

    void OnEnable()
    {
        ListNote();
    }

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(SelectNote);
    }
}
