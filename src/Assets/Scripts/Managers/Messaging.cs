/*
 * Plain data holder for one line of dialogue: its text, the speaker's name, the thread it belongs
 * to and its position in that thread. Each value is exposed through a get/set property with no
 * checks. MessageManager finds a message by matching Thread and Line exactly.
 */
using UnityEngine;

public class Message
{

    string text;
    string character;
    int thread;
    int line;

    public Message(string text, string character, int thread, int line) {
        this.text = text;
        this.character = character;
        this.thread = thread;
        this.line = line;
    }

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }
    public string Character
    {
        get
        {
            return character;
        }
        set
        {
            character = value;
        }
    }
    public int Thread
    {
        get
        {
            return thread;
        }
        set
        {
            thread = value;
        }
    }

    public int Line
    {
        get
        {
            return line;
        }
        set
        {
            line = value;
        }
    }
}
