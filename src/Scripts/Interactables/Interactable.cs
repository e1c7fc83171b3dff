using UnityEngine;

public class Interactable : HoldTap
{
    // A tap on the object, or a longer press, is what interacts with it
    public virtual void Interaction()
    {

    }

    public override void InteractionHold()
    {
        this.Interaction();
    }

    public override void InteractionTap()
    {
        this.Interaction();
    }
}
