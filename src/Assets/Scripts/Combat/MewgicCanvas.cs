/*
 * Rebuilds the ability scroll list from a combatant's abilities, one prefab button per ability,
 * named after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MewgicCanvas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PopulateAbilities(Combatant currentPlayer)
    {
       foreach(Transform t in GameObject.Find("Content-Abilities").transform)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old buttons are still
            // children while the new ones are added.
            Destroy(t.gameObject);
        }

        foreach(Ability.ability ability in currentPlayer.abilities)
        {
            GameObject button = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-AbilityInScroll"));
            button.transform.SetParent(GameObject.Find("Content-Abilities").transform, false);
            button.name = ability.name;
        }
    }
}
