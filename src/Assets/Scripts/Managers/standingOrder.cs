using UnityEngine;

//this is the Class to use for all objects just standing around but not moving
//moving characters use StandingOrderMoving
public class standingOrder : MonoBehaviour
{
    public bool moving = false;

    private float newZ;

    /// <summary>
    /// Same formula as StandingOrderMoving, but run only once from Start, so later movement is not
    /// reflected.
    /// </summary>
    public void OrderInLayer()
    {
        // A foot y of 2 gives order -200; objects lower on screen draw over higher ones.
        this.newZ = -(this.gameObject.transform.position.y + this.gameObject.GetComponent<BoxCollider2D>().offset.y) * 100f;

        if (this.gameObject.GetComponent<Disruptor>() != null && this.gameObject.GetComponent<Disruptor>().IsPlayer)
        {
            this.newZ += 0.01f;
        }

        Transform[] allChildren = this.GetComponentsInChildren<Transform>();

        foreach (Transform child in allChildren)
        {
            if (child.GetComponent<Renderer>() != null)
            {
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

    }
}
