using UnityEngine;

public class CombatTest : MonoBehaviour
{
    GameObject cm;
    /// <summary>
    /// Public, so timer can be set per object from the Unity Inspector.
    /// </summary>
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
