/*
 * Opens a menu when the Button on this object is clicked. Start caches the Menus and InvCanvas
 * objects, finds TopMenu if none is assigned, and picks MenuHolder as the object under Menus named
 * by OpenOn. It then registers Open as the click listener. Open does nothing during a
 * conversation. Otherwise it lowers TopMenu and takes the first matching branch: the inventory,
 * shop buy or sell menu, quest menu, character canvas, any other TargetCanvas, or else a prefab
 * from Resources created under MenuHolder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class OpenMenu : MonoBehaviour
{
    public string MenuToOpen;
    public string AddLabel;
    public string OpenOn = "MenuHolder";

    public string CloseSpecific;

    public bool KeepParent;

    public bool CloseAllPopUps;
    
    public string ShopName;
    
    public List<string> KeepMenus  = new List<string>();
    
    private GameObject Menus;
    
    private GameObject InvMenu;
    
    public GameObject TopMenu;
    
    private GameObject MenuHolder;
    
    public GameObject TargetCanvas;


    public void Open()
    {
        // CurrentGameState.InConvo blocks every branch, so clicks during a conversation are
        // ignored.
        if (!CurrentGameState.InConvo)
        {
            this.TopMenu.GetComponent<Animator>().SetTrigger("down");
            // Branches are tested in order, so a MenuToOpen match wins over TargetCanvas even when
            // TargetCanvas is set.
            if (MenuToOpen == "InvMenu")
            {
                this.InvMenu.GetComponent<CloseOnTapAway>().TopLevel = true;

                // Items are filled before the named panels below get their up triggers; matching
                // children without an Animator are skipped.
                this.InvMenu.GetComponent<InventoryMenu>().populateItems("Button-Usable");
                List<GameObject> ToClose = new List<GameObject>();
                foreach (Transform t in this.InvMenu.GetComponentsInChildren<Transform>())
                {
                    if (t.name == "BackgroundPanel" || t.name == "ShiniesContainer" || t.name == "ItemInfoContainer" || t.name == "InvBackButton")
                    {
                        ToClose.Add(t.gameObject);
                        if (t.GetComponent<Animator>() != null)
                        {
                            t.GetComponent<Animator>().SetTrigger("up");
                        }
                    }
                }
            }
            else if (MenuToOpen == "ShopMenu")
            {
                // Both shop branches find their menus by name at click time, pass ShopName to the
                // menu's Open, raise it and then lower ShopOpenMenu.
                GameObject.Find("ShopMenu").GetComponent<ShopBuyMenu>().Open(this.ShopName);
                GameObject.Find("ShopMenu").GetComponent<Animator>().SetTrigger("up");
                GameObject.Find("ShopOpenMenu").GetComponent<Animator>().SetTrigger("down");

            }   
            else if (MenuToOpen == "ShopSellMenu")
            {
                GameObject.Find("ShopSellMenu").GetComponent<ShopSellMenu>().Open(this.ShopName);
                GameObject.Find("ShopSellMenu").GetComponent<Animator>().SetTrigger("up");
                GameObject.Find("ShopOpenMenu").GetComponent<Animator>().SetTrigger("down");

            }
            else if (MenuToOpen == "QuestMenu")
            {            
                this.TopMenu.GetComponent<Animator>().SetTrigger("down");
            }
            else if (this.TargetCanvas != null && this.TargetCanvas.name == "CharCanvas")
            {
                GameObject CharPan = null;
                GameObject AbPanel = null;
                GameObject Hair = null;
                GameObject Clothes = null;
                GameObject Collar = null;
                GameObject ChangeCharButton = null;
                GameObject EquipPanel = null;
                GameObject CloseMenus = null;
                GameObject CancelEquip = null;
                

                List<GameObject> ToClose = new List<GameObject>();
                // Scans every descendant; if a name occurs twice the variable keeps the last
                // match, but both objects go into ToClose.
                foreach (Transform t in this.TargetCanvas.GetComponentsInChildren<Transform>())
                {
                    if (t.name == "CharacterPanel") { CharPan = t.gameObject; ToClose.Add(CharPan); }
                    else if (t.name == "Button-Ability") { AbPanel = t.gameObject; ToClose.Add(AbPanel); }
                    else if (t.name == "Button-Headwear") { Hair = t.gameObject; ToClose.Add(Hair); }
                    else if (t.name == "Button-Body") { Clothes = t.gameObject; ToClose.Add(Clothes); }
                    else if (t.name == "CollarContainer") { Collar = t.gameObject; ToClose.Add(Collar); }
                    else if (t.name == "ChangeChar") { ChangeCharButton = t.gameObject; ToClose.Add(ChangeCharButton); }
                    else if (t.name == "EquippedPanel") { EquipPanel = t.gameObject; ToClose.Add(EquipPanel); }
                    else if (t.name == "AbilityPanel") { CloseMenus = t.gameObject; ToClose.Add(CloseMenus); }
                    else if (t.name == "Cancel") { CancelEquip = t.gameObject; ToClose.Add(CancelEquip); }
                }
                
                // The Cancel button receives the list of all nine collected objects, including
                // EquippedPanel and AbilityPanel, which are not raised here. The seven raised
                // children must exist under TargetCanvas, since they are used without a null
                // check.
                CancelEquip.GetComponent<CloseParentCanvas>().CloseSpecific = ToClose;
                GeneralFunctions.PlayerCatMove(false);
                CharPan.GetComponent<Animator>().SetTrigger("up");
                AbPanel.GetComponent<Animator>().SetTrigger("up");
                Hair.GetComponent<Animator>().SetTrigger("up");
                Clothes.GetComponent<Animator>().SetTrigger("up");
                Collar.GetComponent<Animator>().SetTrigger("up");
                ChangeCharButton.GetComponent<Animator>().SetTrigger("up");
                CancelEquip.GetComponent<Animator>().SetTrigger("up");
                this.TopMenu.GetComponent<Animator>().SetTrigger("down");
            }
            else if (this.TargetCanvas != null)
            {
                this.TargetCanvas.GetComponent<Animator>().SetTrigger("up");
            }
            else
            {
                // The prefab is only created when no object named MenuToOpen plus AddLabel exists.
                // For example MenuToOpen "Map" with AddLabel "A" checks for "MapA", so a second
                // click leaves the open copy alone.
                if (GameObject.Find(this.MenuToOpen + AddLabel) == null)
                {
                    // Unless KeepParent is set, the first Button-Cancel under Menus is closed
                    // before the new menu opens.
                    if (KeepParent == false)
                    {
                        foreach (Transform t in Menus.GetComponentsInChildren<Transform>())
                        {
                            if (t.name == "Button-Cancel")
                            {
                                t.GetComponent<CloseParentCanvas>().Close();
                                break;
                            }
                        }
                    }

                    if (CloseAllPopUps)
                    {
                        // An object named EquipHolder must exist whenever CloseAllPopUps is set.
                        foreach (Transform t in GameObject.Find("EquipHolder").GetComponentsInChildren<Transform>())
                        {
                            Debug.Log(t.name);
                            if (t.name == "Button-Cancel")
                            {
                                t.GetComponent<CloseParentCanvas>().Close();
                                break;
                            }
                        }
                    }

                    
                    // Loads the prefab at UI Prefabs/ plus MenuToOpen from Resources. The clone is
                    // renamed so the existence check above finds it next time, then parented to
                    // MenuHolder, which must have been found in Start.
                    GameObject go = (GameObject)MonoBehaviour.Instantiate(UnityEngine.Resources.Load("UI Prefabs/" + MenuToOpen));
                    go.name = MenuToOpen + AddLabel;
                    go.transform.SetParent(MenuHolder.transform);
                    // The canvas is pointed at the camera on the object named Main Camera, which
                    // must exist.
                    go.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
                    go.GetComponent<Animator>().SetTrigger("up");
                    
                    if (CloseSpecific != string.Empty)
                    {
                        // "GP" lowers the animator on this button's grandparent; any other
                        // non-empty value is looked up by object name.
                        if (CloseSpecific == "GP")
                        {
                            this.gameObject.transform.parent.transform.parent.GetComponent<Animator>().SetTrigger("down");
                        }
                        else
                        {
                            GameObject.Find(CloseSpecific).GetComponent<Animator>().SetTrigger("down");
                        }
                    }
                }
            }
        }
    }
    
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once, so these objects must already exist when this component starts.
        this.Menus = GameObject.Find("Menus");
        this.InvMenu = GameObject.Find("InvCanvas");
        
        if (this.TopMenu == null)
        {
            this.TopMenu = GameObject.Find("TopMenu");
        }

        if (this.Menus != null)
        {
            foreach (Transform t in this.Menus.GetComponentsInChildren<Transform>())
            {
                // MenuHolder stays null if Menus is missing or nothing in its subtree is named
                // OpenOn.
                if (t.name == this.OpenOn)
                {
                    this.MenuHolder = t.gameObject;
                    break;
                }
            }
        }
        
        // The lambda calls Open on each click; Open is public, so it can also be called directly.
        this.gameObject.GetComponent<Button>().onClick.AddListener(() => Open());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
