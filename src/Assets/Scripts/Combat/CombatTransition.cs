using UnityEngine;
using UnityEngine.UI;

public class CombatTransition : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // destroys the battle this transition belongs to
    public void Destroy()
    {
        // This object must sit two levels below the battle root, since the grandparent is what
        // gets destroyed.
        GeneralFunctions.DestroyGameObject(gameObject.transform.parent.transform.parent.gameObject);
    }

    // keeps the battle alive across scene loads and starts it
    public void StartBattle()
    {
        // Done before starting so the whole battle root persists. Unity only applies
        // DontDestroyOnLoad to root objects, so the grandparent must be a scene root.
        GameObject.DontDestroyOnLoad(gameObject.transform.parent.transform.parent.gameObject);
        
        gameObject.transform.parent.transform.parent.gameObject.GetComponent<CombatStarter>().StartBattle(); // start the battle
    }

}
