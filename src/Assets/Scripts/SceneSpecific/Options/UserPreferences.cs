using UnityEngine;


//always Put me on the GeneralManager
//Offloads user Settings
[System.Serializable]
public class UserPreferences : MonoBehaviour
{
    /// <summary>
    /// Plain settings fields; this component has no logic of its own.
    /// </summary>
    public bool CombatAuto;
    public int CombatSpeed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
