using UnityEngine;

/// <summary>
/// Every body here is empty, so this component does nothing at runtime.
/// </summary>
public class Example : MonoBehaviour
{
    public Example() {
        //is named Example()
        //make sure you name this the same as the class Name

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
