using UnityEngine;
using UnityEngine.UI;

public class EncounterTitle : MonoBehaviour
{
    public GameObject Text;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Runs combat through the static CombatManager; nothing on this title object is passed in.
    /// </summary>
    public void StartBattle()
    {
        Debug.Log("running combat from startbattle");
            CombatManager.Run();
        Debug.Log("combat should be running");
    }

    public void SetText(string EncounterName)
    {
        // Text must carry a UI Text component for this assignment to work.
        Text.GetComponent<Text>().text = EncounterName;
    }


}
