using UnityEngine;

//this is the Class to use for all objects that will move at some point around the game
//like player and stuff
//order in layers for whatever gets spawned in
public class StandingOrderMoving : MonoBehaviour
{
    private float newZ;

    //we're having issues with new character stuff not in the default layer, this double checks
    public void ElevationLayerFailsafe(Renderer renderer)
    {
        //check what elevation layer we're on and set the renderer sorting layer to match
        string elevationLayer = LayerMask.LayerToName(this.gameObject.layer);
        // Default maps to Standing, Walls to Standing1 and Walls1 to Standing2; other layers keep
        // their sorting layer.
        if (elevationLayer == "Default")
        {
            renderer.sortingLayerName = "Standing";
        }
        else if (elevationLayer == "Walls")
        {
            renderer.sortingLayerName = "Standing1";
        } else if (elevationLayer == "Walls1")
        {
            renderer.sortingLayerName = "Standing2";
        }
        else
        {
            Debug.Log("THIS ELEVATION LAYER NOT SUPPORTED YET: " + elevationLayer);
        }
    }
    public void SetElevationLayerAsParent()
    {
        //checks if have a parent. Usually do, depending where you put me
        if (this.transform.parent != null)
        {
            //sets elevation layer to parent's elevation layer (so you can be a child of ground for grid orders, parent is never ground)
            this.gameObject.layer = this.transform.parent.gameObject.layer;
        }
    }

        /// <summary>
        /// Called every frame, so sorting follows the object's current height.
        /// </summary>
        public void OrderInLayer()
    {
        // The layer is copied from the parent first, so the failsafe below picks the matching
        // sorting layer.
        this.SetElevationLayerAsParent();

        // Lower on screen draws in front: a foot y of 1.5 gives -150 and -2 gives 200. Needs a
        // BoxCollider2D on this object.
        this.newZ = -(this.gameObject.transform.position.y + this.gameObject.GetComponent<BoxCollider2D>().offset.y) * 100f;

        if (this.gameObject.GetComponent<Disruptor>() != null && this.gameObject.GetComponent<Disruptor>().IsPlayer)
        {
            this.newZ += 0.01f;
        }

        // The result includes this object's own Transform, so its own renderer is sorted too.
        Transform[] allChildren = this.GetComponentsInChildren<Transform>();

        foreach (Transform child in allChildren)
        {
            if (child.GetComponent<Renderer>() != null)
            {
                this.ElevationLayerFailsafe(child.GetComponent<Renderer>());
                // The cast truncates toward zero: -149.99 becomes -149, and 200.01 becomes 200.
                child.GetComponent<Renderer>().sortingOrder = (int)this.newZ;
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        this.OrderInLayer();
    }

    // Update is called once per frame
    void Update()
    {
        this.OrderInLayer();
    }
}
