using UnityEngine;

/// <summary>
/// Subclasses decide what a tap and a hold do; this class only times the press. The mouse events
/// need a collider on this object.
/// </summary>
public abstract class HoldTap : MonoBehaviour
{

    float time = 0.2f; // 0.2 seconds
    float downTime; // time the button is pressed

    // Start is called before the first frame update
    protected virtual void Start()
    {
        
    }

    private void OnMouseDown()
    {
        Debug.Log(this.gameObject.name);
        this.downTime = Time.time; // save time when pressed
    }

    private void OnMouseUp()
    {
        // A press longer than 0.2 seconds is a hold; exactly 0.2 or less is a tap.
        if (Time.time - this.downTime > this.time)
        {
            this.InteractionHold();
        }

        else
        {
            this.InteractionTap();
        }
    }

    public abstract void InteractionHold();
    public abstract void InteractionTap();
}
