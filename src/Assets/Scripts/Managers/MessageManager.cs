using System.Collections.Generic;
using UnityEngine;

public class MessageManager : MonoBehaviour
{
    /// <summary>
    /// Latch set when A goes down and cleared when it is released, so one press advances exactly
    /// one line.
    /// </summary>
    private bool ADown;

    bool inConversation;
    bool messageFound;
    int currentThread;
    int currentLine;
    string currentChar;
    string currentText;

    Message currentMessage;

    List<Message> conversation = new List<Message>();
    // Start is called before the first frame update
    void Start()
    {
        Message msg1 = new Message("The wealth of those societies in which the capitalist "
        + "mode of production prevails, "
        + "presents itself as “an immense accumulation of commodities,” its unit being a single commodity.",
        "Truffle", 0, 1);
        Message msg2 = new Message("A commodity is, in the first place, an object outside us, "
        + "a thing that by its properties satisfies human wants of some sort or another.",
        "Truffle", 0, 2);
        Message msg3 = new Message("The nature of such wants, whether, for instance, "
        + "they spring from the stomach or from fancy, makes no difference.",
        "Truffle", 0, 3);
        Message msg4 = new Message("Neither are we here concerned to know how the object satisfies these wants, "
        + "whether directly as means of subsistence, or indirectly as means of production.",
        "Truffle", 0, 4);
        conversation.Add(msg1);
        conversation.Add(msg2);
        conversation.Add(msg3);
        conversation.Add(msg4);

        currentThread = 0;
        currentLine = 0;
    }

    void OnGUI()
    {
        if (this.inConversation) {
            GUI.contentColor = Color.black;
            // Positions scale with screen height. On a 1080-pixel screen the name sits at y 864
            // (1080 - 216) and the text at y 926 (1080 - 154, integer division).
            GUI.Label(new Rect(100f, Screen.height - (Screen.height/5), 700f, 200f), this.currentMessage.Character);
            GUI.Label(new Rect(100f, Screen.height - (Screen.height / 7), 700f, 200f), this.currentMessage.Text);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp("a")) {
            ADown = false;
        }
        if (!ADown && Input.GetKeyDown("a")) {
            this.ADown = true;

            inConversation = true;
            messageFound = false;

            currentLine++;

            // There is no break, so if two messages share a thread and line, the last one in the
            // list is shown.
            foreach (Message msg in conversation) {
                if (msg.Line == currentLine && msg.Thread == currentThread) {
                    currentMessage = msg;
                    messageFound = true;
                }
            }

            if (messageFound == false)//no next message, end of conversation
            {
                Debug.Log("Ending conversation, no message found for ");
                Debug.Log(currentLine);
                currentMessage = null;
                inConversation = false;
                currentLine = 0;
            }
        }
    }
}
