using UnityEngine;

/// <summary>
/// The Disruptor class marks a gameobject as able to disrupt Disruptables when its collider enters theirs.
/// </summary>
public class Disruptor : MonoBehaviour
{
    /// <summary>
    /// Disruptable checks only that this component exists; this flag plays no part in that check.
    /// </summary>
    public bool IsPlayer;

    // Use this for initialization
    void Start () {
		
	}

    private void Update()
    {
        
    }
}
