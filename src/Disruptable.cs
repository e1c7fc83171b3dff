using UnityEngine;

/// <summary>
/// The Disruptable class allows gameobjects with collider2Ds to respond to a Disruptor by locking the Animators from looping animations.
/// It sets the Animator bool "Disrupted" to true while a Disruptor is inside its collider, and back to false when the Disruptor leaves.
/// </summary>
public class Disruptable : MonoBehaviour
{
    private bool Disrupted;

    private void OnTriggerEnter2D(Collider2D any){
        if (any.gameObject.GetComponent<Disruptor>() != null) {
            gameObject.GetComponent<Animator> ().SetBool ("Disrupted", true);
        }
    }

    /// <summary>
    /// Re-sets true on every physics step of overlap, so when one Disruptor leaves while another
    /// stays, the flag is true again on the next step.
    /// </summary>
    private void OnTriggerStay2D(Collider2D any){
        if (any.gameObject.GetComponent<Disruptor>() != null){
            gameObject.GetComponent<Animator> ().SetBool ("Disrupted", true);
        }
    }

    /// <summary>
    /// Clears the flag even if another Disruptor still overlaps; OnTriggerStay2D turns it back on.
    /// </summary>
    private void OnTriggerExit2D(Collider2D any){
        if (any.gameObject.GetComponent<Disruptor> () != null) {
            gameObject.GetComponent<Animator> ().SetBool ("Disrupted", false);
        }
    }


    // Use this for initialization
    void Start () {
		
	}

    private void Update()
    {
        
    }    
}
