/*
 * Runs the player's turn menu in battle. ReceiveInfo stores the acting combatant and the two
 * sides, then rebuilds the action buttons with SetButtons, gathers targets with PrepareTargets,
 * and preselects an attack, defense and target in FindOptions. Clicking an action button calls
 * SelectTarget, which records the ability and marks the valid targets through MarkTarget;
 * CancelTarget undoes that and calls ReceiveInfo again. The pending attack, target, item and
 * defense are static fields, so every instance and static caller shares one choice. Start has to
 * run first so the fixed buttons reach these handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using static Ability;

public class BattleMenu: MonoBehaviour
{
    public GameObject ItemMewgic;
    public GameObject MewgicMenu;
    public GameObject ItemMenu;

    public GameObject MewgicButton;
    public GameObject ItemButton;

    public GameObject ScratchButton;
    public GameObject BiteButton;
    public GameObject PounceButton;
    public GameObject RunButton;

    public GameObject DodgeButton;
    public GameObject ParryButton;
    public GameObject GuardButton;

    public  GameObject Cancel;

    public GameObject AbilityInfo;

    public GameObject HelpButton;
    public GameObject HelpContainer;

    /// <summary>
    /// Set to "Item" or "Mewgic" by SwitchMenu and read by SwitchStock; while it is still null,
    /// SwitchStock changes neither menu.
    /// </summary>
    string ItemOrMewgic;

   
    /// <summary>
    /// Holds the four fixed buttons plus the generated mewgic and item buttons; SetButtons clears
    /// and refills it, and FindOptions searches it by button name.
    /// </summary>
    List<GameObject> ActionButtons = new List<GameObject>();
    /// <summary>
    /// SetButtons appends the three defense buttons on each call and this list is never cleared, so
    /// entries repeat; FindOptions only sets interactable on each one, so a repeat gives the same
    /// result.
    /// </summary>
    List<GameObject> DefenseButtons = new List<GameObject>();
    static GameObject AutoButton;
    /// <summary>
    /// Replaced by ReceiveInfo each turn; PrepareTargets and CancelTarget read them.
    /// </summary>
    static List<GameObject> Players = new List<GameObject>();
    static List<GameObject> Enemies = new List<GameObject>(); 
    /// <summary>
    /// Built by PrepareTargets: enemies without a Down status, then every player; target marking
    /// and default target choice both draw from this list.
    /// </summary>
    static List<GameObject> TargetObjects = new List<GameObject>();
    /// <summary>
    /// Filled by MarkTarget with each combatant it highlights; a combatant can appear more than
    /// once (see MarkTarget).
    /// </summary>
    static List<Combatant> AllTargets = new List<Combatant>();
    static List<GameObject> TargetButtons = new List<GameObject>();
    static Combatant CurrentPlayer;

    /// <summary>
    /// These instance properties read and write the static fields below, so setting one through any
    /// BattleMenu changes the shared value.
    /// </summary>
    public Ability.ability PendingAttack
    {
        get { return pendingAttack; }
        set { pendingAttack = value; }
    }
    public string PendingDefense
    {
        get { return pendingDefense; }
        set { pendingDefense = value; }
    }
    public Item.item PendingItem
    {
        get { return pendingItem; }
        set { pendingItem = value; }
    }

    /// <summary>
    /// Reset to a Scratch bound to the current player by SetButtons, then replaced by the
    /// remembered last attack or by the ability of a clicked button.
    /// </summary>
    public static Ability.ability pendingAttack;
    /// <summary>
    /// Chosen by FindOptions and corrected by ValidateTarget; it is never cleared, so it keeps the
    /// old value whenever no candidate is found.
    /// </summary>
    public static Combatant pendingTarget;
    public static Item.item pendingItem;
    /// <summary>
    /// "None" after SetButtons, otherwise the name of the defense button last clicked.
    /// </summary>
    public static string pendingDefense;
    /// <summary>
    /// Tells FindOptions whether to keep the preselected attack; when false it falls back to the
    /// Scratch button.
    /// </summary>
    bool found;
   

    /// <summary>
    /// The order matters: CurrentPlayer must be set before SetButtons builds abilities from it, and
    /// SetButtons resets pendingAttack to Scratch so PrepareTargets can read its targets;
    /// FindOptions comes last because it needs the rebuilt buttons and targets.
    /// </summary>
    public void ReceiveInfo(Combatant currentPlayer, List<GameObject>players , List<GameObject>enemies)
    {
        CurrentPlayer = currentPlayer;
        Players = players;
        Enemies = enemies;

        SetButtons();
       
        PrepareTargets();

        // When there is no last attack, found is not touched and keeps whatever value the previous
        // call left.
        if (CurrentPlayer.LastAttack != null)
        {
            pendingAttack = CurrentPlayer.LastAttack;
            // A remembered item counts as found only once FindOptions finds its button; any other
            // last attack is kept as it is.
            if (pendingAttack is Ability.item)
            {

                found = false;
            }
            else found = true;
        }




        // Both branches make the Mewgic and Item tabs clickable, so either kind of last attack
        // leaves both enabled.
        if (CurrentPlayer.LastAttack is Ability.item )
        {
            MewgicButton.GetComponent<Button>().interactable = true;
            ItemButton.GetComponent<Button>().interactable = true;
        }
        else
        {
            MewgicButton.GetComponent<Button>().interactable = true;
            ItemButton.GetComponent<Button>().interactable = true;
        }

        FindOptions();

    }
   
   
    /// <summary>
    /// The clicked button's name becomes the defense, and the other two buttons are greyed out,
    /// e.g. Parry leaves Dodge and Guard disabled; they are enabled again only by FindOptions on
    /// the next ReceiveInfo. A name outside the three is stored but disables nothing.
    /// </summary>
    public void Defense()
    {
        pendingDefense = EventSystem.current.currentSelectedGameObject.name;
        if (pendingDefense == "Parry")
        {
            DodgeButton.GetComponent<Button>().interactable = false;
            GuardButton.GetComponent<Button>().interactable = false;
        }
        else if (pendingDefense == "Dodge")
        {
            ParryButton.GetComponent<Button>().interactable = false;
            GuardButton.GetComponent<Button>().interactable = false;
        }
        else if(pendingDefense == "Guard")
        {
            DodgeButton.GetComponent<Button>().interactable = false;
            ParryButton.GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Shows one submenu by scaling it to 1 and hides the other by scaling it to 0, so both stay
    /// active in the hierarchy.
    /// </summary>
    public void SwitchStock()
    {
        if (ItemOrMewgic == "Item")
        {
            ItemMenu.transform.localScale = new Vector3(1, 1, 1);
            MewgicMenu.transform.localScale = new Vector3(0, 0, 0);
        }
        else if (ItemOrMewgic == "Mewgic")
        {
            MewgicMenu.transform.localScale = new Vector3(1, 1, 1);
            ItemMenu.transform.localScale = new Vector3(0, 0, 0);
        }
    }
    
    public void Execute()
    {
        CombatManager.Execute();
    }
    
    /// <summary>
    /// Wired in Start to both tabs. It disables the tab that was clicked, enables the other,
    /// remembers the choice for SwitchStock, and fires the same "ItemUp" trigger either way.
    /// </summary>
    void SwitchMenu()
    {
        if (EventSystem.current.currentSelectedGameObject.name == "Item")
        {
            ItemButton.GetComponent<Button>().interactable = false;
            MewgicButton.GetComponent<Button>().interactable = true;
            ItemOrMewgic = "Item";
            ItemMewgic.GetComponent<Animator>().SetTrigger("ItemUp");
        }
        else if (EventSystem.current.currentSelectedGameObject.name == "Mewgic")
        {
            ItemButton.GetComponent<Button>().interactable = true;
            MewgicButton.GetComponent<Button>().interactable = false;
            ItemOrMewgic = "Mewgic";
            ItemMewgic.GetComponent<Animator>().SetTrigger("ItemUp");
        }
    }
    void FindOptions()
    {
        
        foreach (GameObject Button in ActionButtons)
        {
            // A remembered item is restored only if some inventory entry has a positive count (any
            // item, not only the last one used) and a button named after the last used item
            // exists, which PopulateItems creates only for items still in stock.
            if (pendingAttack is Ability.item)

            {
                bool hasItem = false;
                foreach (var entry in CurrentGameState.inventory)
                {
                    if (entry.Value > 0)
                    {
                        hasItem = true;
                        break;
                    }
                }

                if (hasItem && Button.name == CurrentPlayer.LastItemUsed.Name)
                {
                    pendingAttack = CurrentPlayer.LastItemUsed.Ability;
                    pendingItem = CurrentPlayer.LastItemUsed;
                    found = true;
                }
                else continue;
            } 

            else 
            {
                if (pendingAttack.name == Button.GetComponent<AbilityButton>().ability.name)
                {
                    continue;
                }
            }
        }
        // Fallback: take the ability on the Scratch button created in SetButtons.
        if (!found)
        {
            foreach (GameObject button in ActionButtons)
            {
                if (button.name == "Scratch")
                {
                    pendingAttack = button.GetComponent<AbilityButton>().ability;
                    break;
                }

            }
        }
        // Re-enables the defense buttons except the one matching pendingDefense; after SetButtons
        // it is "None", so all three are enabled.
        foreach (GameObject button in DefenseButtons)
        {
            if (button.name == pendingDefense)
            {
                continue;
            }
            button.GetComponent<Button>().interactable = true;
        }
        // The loop doesn't stop at the first match, so the last living enemy in TargetObjects
        // wins: with enemies A (0 health), B (5) and C (3), C is chosen. If none is alive,
        // pendingTarget stays as it was.
        if (CurrentPlayer.LastTarget == null)
        {
            foreach (GameObject target in TargetObjects)
            {
                if (target.GetComponent<Combatant>().Health > 0 && target.GetComponent<Combatant>().faction == Combatant._faction.Enemy)
                {
                    pendingTarget = target.GetComponent<Combatant>();
                }

            }
        }
        else
        {
            // The last target is kept only while it is alive and still in TargetObjects, so it
            // must not be Down and must not be excluded by a NoTarget status; otherwise the same
            // last-living-enemy rule applies.
            bool targetInCombat = false;
            foreach (GameObject target in TargetObjects)
            {
                if (target.GetComponent<Combatant>() == CurrentPlayer.LastTarget)
                {
                    targetInCombat = true;
                }
            }
            if (CurrentPlayer.LastTarget.Health > 0 && targetInCombat)
            {
                foreach (GameObject target in TargetObjects)
                {
                    if (target.GetComponent<Combatant>() == CurrentPlayer.LastTarget)
                    {
                        pendingTarget = CurrentPlayer.LastTarget;
                    }
                }
            }
            else
            {
                foreach (GameObject target in TargetObjects)
                {
                    if (target.GetComponent<Combatant>().Health > 0 && target.GetComponent<Combatant>().faction == Combatant._faction.Enemy)
                    {
                        pendingTarget = target.GetComponent<Combatant>();
                    }

                }
            }
        }
    }	
     
    /// <summary>
    /// Only one-ally and one-enemy attacks are checked. A target of the wrong faction is swapped
    /// for the last combatant of the right faction in TargetObjects, whatever its health.
    /// pendingTarget must already be set.
    /// </summary>
    public static void ValidateTarget()   
    {
        if(pendingAttack.targets == targets.OneAlly)
        {
            if(pendingTarget.faction == Combatant._faction.Enemy)
            {
                foreach (GameObject target in TargetObjects)
                {
                    if (target.GetComponent<Combatant>().faction == Combatant._faction.Friendly)
                    {
                        pendingTarget = target.GetComponent<Combatant>();
                    }
                }
            }
        }
        else if (pendingAttack.targets == targets.OneEnemy)
        {
            if (pendingTarget.faction == Combatant._faction.Friendly)
            {
                foreach (GameObject target in TargetObjects)
                {
                    if (target.GetComponent<Combatant>().faction == Combatant._faction.Enemy)
                    {
                        pendingTarget = target.GetComponent<Combatant>();
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Makes one button under "Content-BattleItems" for each usable item that has a positive count
    /// and an ability, and adds it to ActionButtons so FindOptions and SelectTarget can use it.
    /// </summary>
    public void PopulateItems()
    {
        bool hasItem = false;
        foreach (var entry in CurrentGameState.inventory)
        {
            if (entry.Value > 0)
            {
                hasItem = true;
                break;
            }
        }

        if (hasItem)
        {

            foreach (var entry in CurrentGameState.inventory)
            {
                if (entry.Key is Item.item.Usable & entry.Value > 0)
                {
                    if (entry.Key.Ability != null)
                    {
                        // Loads the prefab from a Resources folder and makes a new copy for each
                        // item.
                        GameObject button = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-ItemInScrollBattle"));
                        button.GetComponent<AbilityButton>().ability = entry.Key.Ability;

                        // Passing false keeps the prefab's local transform, so the button fits the
                        // scroll content's layout instead of keeping a world position.
                        button.transform.SetParent(GameObject.Find("Content-BattleItems").transform, false);
                        // The button is named after the item, which is how FindOptions matches it
                        // to the player's last used item.
                        button.name = entry.Key.Name;
                        foreach (Transform child in button.transform)
                        {
                            if (child.name == "ItemName")
                            {
                                child.GetComponent<Text>().text = "  " + entry.Key.Name;
                            }
                            else if (child.name == "ItemCost")
                            {
                                // Shows the stock count, e.g. a count of 3 reads "x3".
                                child.GetComponent<Text>().text = "x" + entry.Value.ToString();
                            }
                        }

                        button.GetComponent<Button>().onClick.AddListener(SelectTarget);
                        ActionButtons.Add(button);

                    }
                }
            }
        }
    }
    /// <summary>
    /// Makes a button under "Content-BattleAbilities" for each mewgic ability of the current
    /// player, labelled with its name and effortCost (a cost of 4 shows "4"), wired to
    /// SelectTarget.
    /// </summary>
    public void PopulateAbilities()
    {
        bool hasMewgic = false;
       
        foreach (var ability in CurrentPlayer.abilities)
        {
            if (ability is Ability.mewgic )
            {
                hasMewgic = true;
                break;
            }
        }
        if (hasMewgic)
        {
            foreach (Ability.ability mewgic in CurrentPlayer.abilities)
            {
                if (mewgic is Ability.mewgic)
                {
                    GameObject button = (GameObject)Instantiate(Resources.Load("UI Prefabs/Button-AbilityInScrollBattle"));
                    button.GetComponent<AbilityButton>().ability = mewgic;

                    button.transform.SetParent(GameObject.Find("Content-BattleAbilities").transform, false);
                    button.name = mewgic.name;
                    foreach (Transform child in button.transform)
                    {
                        if (child.name == "AbilityName")
                        {
                            child.GetComponent<Text>().text = "  " + mewgic.name;
                        }
                        else if (child.name == "AbilityCost")
                        {
                            child.GetComponent<Text>().text = mewgic.effortCost.ToString();

                        }
                    }

                    button.GetComponent<Button>().onClick.AddListener(SelectTarget);
                    ActionButtons.Add(button);



                }
            }
        }
    }
    /// <summary>
    /// Enemies with a Down status are left out, while players are always added, downed or not.
    /// SingleOrDefault throws if an enemy carries more than one Down status.
    /// </summary>
    public static void PrepareTargets()
    {
        TargetObjects.Clear();
        foreach (GameObject enemy in Enemies)
        {
            StatusEffect.statusEffect down = enemy.GetComponent<Combatant>().StatusEffects.SingleOrDefault(r => r is StatusEffect.Down);
            if(down == null)
            {
                TargetObjects.Add(enemy);
            }
           
        }
        foreach (GameObject player in Players)
        {
            TargetObjects.Add(player);
        }

        // For attacks aimed at enemies, any combatant named by one of the player's NoTarget
        // statuses is dropped; the Unity object test skips statuses whose NoTarget is null or
        // destroyed.
        if(pendingAttack.targets == targets.AllEnemy || pendingAttack.targets == targets.OneEnemy)
        {
            foreach (var status in CurrentPlayer.StatusEffects)
            {
                if (status.NoTarget)
                {
                    List<GameObject> toRemove = new List<GameObject>();
                    foreach (GameObject target in TargetObjects)
                    {
                        if (status.NoTarget.gameObject == target)
                        {
                            toRemove.Add(target);
                        }
                    }

                    // Removal happens after the scan, and the inner loop breaks right after
                    // Remove, so TargetObjects is never changed while it is still being
                    // enumerated.
                    foreach (GameObject x in toRemove)
                    {
                        foreach (GameObject y in TargetObjects)
                        {
                            if (y == x)
                            {
                                TargetObjects.Remove(y);
                                break;
                            }
                        }
                    }
                }
            }
            
        }
    }
    /// <summary>
    /// Zooms the camera out onto the combat area and, for each target object, turns on the arrow
    /// and enables the Target button that match the attack's target kind; Self marks only the
    /// current player.
    /// </summary>
    static void MarkTarget()
    {
        AllTargets.Clear();
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", false);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", true);

        GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = CombatManager.CurrentCombatArea.transform;
        

        foreach (GameObject enemy in TargetObjects)
        {
            
            // AllTargets gets this combatant once for each child of its TargetCanvas that passes
            // the faction test, so a canvas holding both an arrow and a button adds it twice.
            Combatant script = enemy.GetComponent<Combatant>();
            foreach(Transform child in enemy.transform)
            {
                if(child.name == "TargetCanvas")
                {
                    foreach(Transform target in child.transform)
                    {
                        if(pendingAttack.targets == targets.AllEnemy || pendingAttack.targets == targets.OneEnemy)
                        {
                            if(script.faction == Combatant._faction.Enemy)
                            {
                                if (target.name == "ArrowUp")
                                {
                                    target.GetComponent<ArrowTurnOn>().TurnOn(true);
                                }
                                else if (target.name == "Target")
                                {
                                    target.GetComponent<Button>().interactable = true;
                                }
                                AllTargets.Add(script);
                                continue;
                            }
                            
                        }
                        else if (pendingAttack.targets == targets.AllAlly || pendingAttack.targets == targets.OneAlly)
                        {
                            if (script.faction == Combatant._faction.Friendly)
                            {
                                if (target.name == "ArrowUp")
                                {
                                    target.GetComponent<ArrowTurnOn>().TurnOn(true);
                                }
                                else if (target.name == "Target")
                                {
                                    target.GetComponent<Button>().interactable = true;
                                }
                                AllTargets.Add(script);
                                continue;
                            }
                        }
                        else if(pendingAttack.targets == targets.Self && script == CurrentPlayer)
                        {
                            if (target.name == "ArrowUp")
                            {
                                target.GetComponent<ArrowTurnOn>().TurnOn(true);
                            }
                            else if (target.name == "Target")
                            {
                                target.GetComponent<Button>().interactable = true;
                            }
                            AllTargets.Add(script);
                        }
                        

                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears out the generated buttons and resets the pending choices, then rebuilds the action
    /// list: the fixed buttons first, then mewgic, then items. GameObject.Find sees only active
    /// objects, so both content panels must be active.
    /// </summary>
    public void SetButtons()
    {
        foreach (Transform child in GameObject.Find("Content-BattleAbilities").GetComponentsInChildren<Transform>())
        {
            // GetComponentsInChildren includes the container itself, so its name is skipped to
            // keep the container alive.
            if (child.name != "Content-BattleAbilities")
            {
                // Destroy takes effect at the end of the frame; old buttons linger briefly but are
                // no longer referenced once ActionButtons is cleared.
                Destroy(child.gameObject);
            }
        }
        foreach(Transform child in GameObject.Find("Content-BattleItems").GetComponentsInChildren<Transform>())
        
            if(child.name != "Content-BattleItems")
            {
                Destroy(child.gameObject);
            }
        
        pendingAttack = new Ability.Scratch(CurrentPlayer);
        pendingDefense = "None";
        ActionButtons.Clear();
        TargetButtons.Clear();
        DefenseButtons.Add(DodgeButton);
        DefenseButtons.Add(ParryButton);
        DefenseButtons.Add(GuardButton);
        
       
        
        // Each fixed button gets a fresh ability bound to the current player, so abilities never
        // carry over between combatants.
        RunButton.GetComponent<AbilityButton>().ability = new Run(CurrentPlayer);

        ScratchButton.GetComponent<AbilityButton>().ability = new Scratch(CurrentPlayer);
        BiteButton.GetComponent<AbilityButton>().ability = new Bite(CurrentPlayer);
        PounceButton.GetComponent<AbilityButton>().ability = new Pounce(CurrentPlayer);

        ActionButtons.Add(ScratchButton);
        ActionButtons.Add(BiteButton);
        ActionButtons.Add(PounceButton);
        ActionButtons.Add(RunButton);

        

        PopulateAbilities();
        PopulateItems();
        
    }
    /// <summary>
    /// Reverses SelectTarget: swaps the panels back, clears the marks on every target object
    /// whatever its faction, zooms the camera in on the current player, then calls ReceiveInfo,
    /// which rebuilds the menu and resets a chosen defense to "None".
    /// </summary>
    public void CancelTarget()
    {
        Cancel.GetComponent<Animator>().SetTrigger("out");
        AbilityInfo.transform.parent.GetComponent<Animator>().SetTrigger("in");
        
        
        GameObject.Find("Battle Menu").GetComponent<Animator>().SetTrigger("PlayerTurnUp");
        foreach (GameObject enemy in TargetObjects)
        {
            foreach (Transform child in enemy.transform)
            {
                if (child.name == "TargetCanvas")
                {
                    foreach (Transform target in child.transform)
                    {
                        if (target.name == "ArrowUp")
                        {
                            target.GetComponent<ArrowTurnOn>().TurnOn(false);
                        }
                        else if (target.name == "Target")
                        { 
                            target.GetComponent<Button>().interactable = false;
                        }
                    }
                }
            }
        }
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomIn", true);
        GameObject.Find("MainCameraContainer").GetComponent<Animator>().SetBool("ZoomOut", false);

        GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target = CurrentPlayer.transform;
        
       ReceiveInfo(CurrentPlayer, Players, Enemies);
    }
    /// <summary>
    /// Runs from any action button, each of which has an AbilityButton. The info panel is updated
    /// for every ability except Run.
    /// </summary>
    public void SelectTarget()
    {
        pendingAttack = EventSystem.current.currentSelectedGameObject.GetComponent<AbilityButton>().ability;
        ItemMewgic.GetComponent<Animator>().SetTrigger("ItemDown");
        GetComponent<Animator>().SetTrigger("PlayerTurnDown");
        Cancel.GetComponent<Animator>().SetTrigger("in");
        AbilityInfo.transform.parent.GetComponent<Animator>().SetTrigger("out");
        if(pendingAttack.name != "Run")
        {

            AbilityInfo.GetComponent<AbilityInfoPanel>().UpdateAbility(pendingAttack);
        }
        
        // For an item ability, the inventory entry whose name matches becomes pendingItem; the
        // last match wins, and with no match the previous item is kept.
        if (pendingAttack is Ability.item)
        {
            foreach (var entry in CurrentGameState.inventory)
            {
                if (entry.Key.Name == pendingAttack.name)
                {
                    pendingItem = entry.Key;
                }
            }
        }
            MarkTarget();
    }
    // Start is called before the first frame update
    void Start()
    {

        // Static lists live on after the scene unloads, so they are emptied here before the new
        // menu uses them.
        TargetObjects.Clear();
        AllTargets.Clear();
        ActionButtons.Clear();
        MewgicButton.GetComponent<Button>().onClick.AddListener(SwitchMenu);
        ItemButton.GetComponent<Button>().onClick.AddListener(SwitchMenu);

        // Generated mewgic and item buttons get this listener when they are created in
        // PopulateAbilities and PopulateItems.
        ScratchButton.GetComponent<Button>().onClick.AddListener(SelectTarget);
        BiteButton.GetComponent<Button>().onClick.AddListener(SelectTarget);
        PounceButton.GetComponent<Button>().onClick.AddListener(SelectTarget);
        RunButton.GetComponent<Button>().onClick.AddListener(SelectTarget);

        DodgeButton.GetComponent<Button>().onClick.AddListener(Defense);
        GuardButton.GetComponent<Button>().onClick.AddListener(Defense);
        ParryButton.GetComponent<Button>().onClick.AddListener(Defense);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
