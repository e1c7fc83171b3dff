using UnityEngine;

public class ArrowTurnOn : MonoBehaviour
{
    // shows or hides the arrow over a combatant that can be targeted
    public void TurnOn(bool on)
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = on;
    }
}
