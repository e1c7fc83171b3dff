using UnityEngine;

/// <summary>
/// Holds only SurfaceTag; its update methods are empty.
/// </summary>
public class WalkingSurface : MonoBehaviour
{
    public string SurfaceTag;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
