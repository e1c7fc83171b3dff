/*
 * Opens the shop menu when the player interacts with this object. It spawns the menu prefab under
 * the holder object and records which shop was opened in the game state. It then passes the shop
 * name to each OpenMenu in the menu and plays the menu's "up" animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopOpen : Interactable
{
    public string ShopName;
    public GameObject ManagerObjectBuy;
    public GameObject ManagerObjectSell;

    public override void Interaction()
    {
        GameObject ShopOpenMenu = (GameObject)Instantiate(Resources.Load("UI Prefabs/ShopOpenMenu"));
        ShopOpenMenu.name = "ShopOpenMenu";
        ShopOpenMenu.transform.SetParent(GameObject.Find("MenuHolderC").transform);
        CurrentGameState.GameStats.LastShopOpened = ShopName;
        Debug.Log("Shop opening opening " + ShopName);

        OpenMenu[] GetMenu = ShopOpenMenu.GetComponentsInChildren<OpenMenu>();

        foreach (OpenMenu o in GetMenu)
        {
            o.ShopName = ShopName;
        }

        ShopOpenMenu.GetComponent<Animator>().SetTrigger("up");
    }

    protected override void Start()
    {
   
    }

    void Update()
    {

    }
}
