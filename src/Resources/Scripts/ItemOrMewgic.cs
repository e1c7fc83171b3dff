using UnityEngine;
using UnityEngine.UI;

public class ItemOrMewgic : MonoBehaviour
{
    public GameObject BattleMenu;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// BattleMenu must be assigned and must carry a BattleMenu component before this is called.
    /// </summary>
    public void SwitchStock()
    {
        BattleMenu.GetComponent<BattleMenu>().SwitchStock();
    }
}
