using UnityEngine;
using UnityEngine.UI;

public class AbilityButton : MonoBehaviour
{
    public Ability.ability ability;
    public GameObject AbilityInfoPanel;
    public GameObject AbilityPanel;

    public void PopUp()
    {
        // Forwards the ability assigned to this button to the info panel's ManageInfo.
        AbilityInfoPanel.GetComponent<AbilityInfoPanel>().ManageInfo(ability);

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
