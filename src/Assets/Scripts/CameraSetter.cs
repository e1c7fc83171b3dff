using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Points this Canvas at a camera found by GameObject name when the scene starts.
/// </summary>
public class CameraSetter : MonoBehaviour
{
    public string Camera = "MainCameraPlayerFollow";

    public void SetCamera()
    {
        // If no object has that name, the canvas keeps whatever camera it already had. The object
        // found must also carry a Camera component.
        if (GameObject.Find(Camera))
        {
            this.GetComponent<Canvas>().worldCamera = GameObject.Find(Camera).GetComponent<Camera>();
        }
    }
	// Use this for initialization
	void Start ()
    {
        SetCamera();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
