/*
 * When the player leaves this trigger, moves every SpriteRenderer on the player and its children
 * to TopLayer or BottomLayer, depending on which side the player exits.
 */
using UnityEngine;

public class LayerTransition : MonoBehaviour
{
    public string BottomLayer;
    public string TopLayer;

    private void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("prefab has exited the trigger");
        if(other.GetComponent<PlayerMobility>() != null)
        {
            string sortLayer = "Standing";
            // For example, a trigger at y 2 and a player at y 3 gives -1, so the player is above
            // the trigger and gets TopLayer.
            if(gameObject.transform.position.y - other.transform.position.y < 0)
            {
                sortLayer = TopLayer;
            }
            else
            {
                sortLayer = BottomLayer;
            }
            Debug.Log(sortLayer);
            foreach(SpriteRenderer render in other.gameObject.GetComponentsInChildren<SpriteRenderer>())
            {
				render.sortingLayerName = sortLayer;
            }

        }
    }

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
