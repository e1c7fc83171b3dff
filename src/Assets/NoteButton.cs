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
    }

    // lists the note once it has been received
    void Start()
    {
        bool received = false;
        foreach (var pair in CurrentGameState.Notes)
        {
            if (pair.Key.getName() == new ConcreteNote().GetNote(Name).getName())
            {
                received = pair.Value;
            }
        }
        GetComponentInChildren<Text>().text = received ? new ConcreteNote().GetNote(Name).getName() : "???";
        GetComponent<Button>().interactable = received;
        GetComponent<Button>().onClick.AddListener(SelectNote);
    }
}
