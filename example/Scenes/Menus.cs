// The menus of "Fort Pawprint": the holders and the top menu, the inventory (InvCanvas), the character screen
// (CharCanvas: stats, equipment, abilities, the cat panels), the notes (NotesCanvas) and the prefabs they fill or open.
using UnityEngine;
using UnityEngine.UI;

public static partial class World
{
    /// <summary>
    /// Builds the menu objects that "Fort Pawprint" gets when it loads, and four UI prefabs that
    /// Resources.Load returns. FortPawprintMenus makes each canvas and panel by name and sets the
    /// fields and persistent onClick listeners of components made earlier in the same pass, so a
    /// component that another refers to is built first. Panel, MenuButton, SlotButton and CatPanel
    /// build the shapes that repeat. NoteKeys yields one NoteButton per entry, in array order, in
    /// the notes panel.
    /// </summary>
    static readonly string[] NoteKeys = { "FortPawprintOrders", "FightLikeACat", "CoriandersBlend", "ShopScript", "ReginaldsDreamDiary",
        "FetchNotesPage1", "FetchNotesPage2", "FetchNotesPage3", "FetchNotesPage4", "FetchNotesPage5", "BarkplugsPlans", "TheCorvidCommonwealth" };

    [Scene("Fort Pawprint")]
    static void FortPawprintMenus()
    {
        GameObject top = Obj("TopMenu");
        top.With<Animator>();

        GameObject inv = Obj("InvCanvas");
        inv.With<InventoryMenu>();
        // transformsToClose holds names, not objects, so it can list the four children before they
        // are made; tapAway is also the target of the back button's Close.
        CloseOnTapAway tapAway = inv.With<CloseOnTapAway>(c => c.transformsToClose.AddRange(new[] { "BackgroundPanel", "ShiniesContainer", "ItemInfoContainer", "InvBackButton" }));
        GameObject background = Panel("BackgroundPanel", inv, -3, 0, 400, 600);
        // Every tab joins this group, so Host.Tap turns a tab on instead of flipping it, because
        // the toggle's group is not null.
        ToggleGroup group = background.With<ToggleGroup>();
        foreach (string tab in new[] { "Button-Usable", "Button-Accessories", "Button-Key", "Button-Catsnap" })
            Obj(tab, background).With<Toggle>(t => t.group = group);
        Obj("Content-Items", background).With<RectTransform>();
        GameObject shinies = Obj("ShiniesContainer", inv);
        shinies.With<Animator>();
        UIText("Text-Shinies", shinies);
        GameObject info = Panel("ItemInfoContainer", inv, 3, 0, 300, 600);
        UIText("Text-ItemName", info);
        UIText("Text-ItemDescription", info);
        // UIButton gives this button a persistent listener that calls Close on tapAway, and With
        // adds the Animator to the button it returns.
        UIButton("InvBackButton", inv, tapAway, "Close").With<Animator>();

        GameObject charMenu = Obj("CharacterMenu");
        CatPanel("playerCatPanel", charMenu);
        CatPanel("sidekickPanel", charMenu);
        GameObject chr = Obj("CharCanvas", charMenu);
        // Kept for the purchase button, whose onClick calls PurchaseAbility on it.
        CharacterMenu characterMenu = chr.With<CharacterMenu>();
        Obj("Nugget", chr).With<Toggle>();
        Obj("Sausage", chr).With<Toggle>();
        GameObject stats = Obj("CharacterPanel", chr);
        stats.With<Animator>();
        // Both UseItem components below get this CharacterStats, so the stats panel is built
        // before them.
        CharacterStats characterStats = stats.With<CharacterStats>();
        foreach (string s in new[] { "CharacterName", "CharacterLevel", "LevelS", "StrengthS", "FinesseS", "SpeedS", "DefenseS", "CharmS", "CourageS", "HealthS", "EffortS", "ExperienceS", "AbilityOrbS" })
            UIText("Text-" + s, stats);
        foreach (string cat in new[] { "Player", "Sidekick" })
        {
            // The use buttons sit under ItemInfoContainer in the inventory, not on the character
            // canvas; the Combatant name is "Nugget" for Player and "Sausage" for Sidekick.
            GameObject use = UIButton("Button-Use" + cat, info);
            use.With<Combatant>(c => c.Name = cat == "Player" ? "Nugget" : "Sausage");
            use.With<UseItem>(u => u.characterStats = characterStats);
        }

        GameObject closer = Obj("EquipCloser", chr);
        closer.With<Animator>();
        // The ability slot uses menu "Ability" with an empty equip type; the others use "Equip"
        // and name their slot.
        SlotButton("Button-Ability", chr, closer, "Ability", "");
        SlotButton("Button-Headwear", chr, closer, "Equip", "Headwear");
        SlotButton("Button-Body", chr, closer, "Equip", "Body");
        GameObject collars = Obj("CollarContainer", chr);
        collars.With<Animator>();
        SlotButton("Button-Collar", collars, closer, "Equip", "Collar");
        // i runs 1 to 3, giving Button-Slot1, Button-Slot2 and Button-Slot3 inside CollarContainer
        // beside the collar button.
        for (int i = 1; i <= 3; i++) SlotButton("Button-Slot" + i, collars, closer, "Equip", "Slot" + i);
        foreach (string slot in new[] { "Headwear", "Collar", "Slot1", "Slot2", "Slot3" })
            UIButton("Button-Unequip" + slot, UIText("Text-" + slot + "E", collars).gameObject).With<Unequip>();

        GameObject equipped = Obj("EquippedPanel", chr);
        equipped.With<Animator>();
        equipped.With<EquipMenu>();
        equipped.With<CharacterEquipMenu>();
        Obj("Content-Equipment", equipped);
        UIButton("Button-Remove", equipped);

        GameObject infoPanel = Obj("AbilityInfoPanel", chr);
        infoPanel.With<Animator>();
        // The init runs as soon as the component exists, so the children made inside it are built
        // and assigned in one step; Uses and Applies are plain objects, not texts.
        infoPanel.With<AbilityInfoPanel>(p =>
        {
            p.Title = UIText("Info-Title", infoPanel).gameObject;
            p.Description = UIText("Info-Description", infoPanel).gameObject;
            p.Targets = UIText("Info-Targets", infoPanel).gameObject;
            p.Uses = Obj("Info-Uses", infoPanel);
            p.Power = UIText("Info-Power", infoPanel).gameObject;
            p.Effort = UIText("Info-Effort", infoPanel).gameObject;
            p.Applies = Obj("Info-Applies", infoPanel);
        });
        GameObject abilities = Obj("AbilityPanel", chr);
        abilities.With<Animator>();
        abilities.With<AbilityMenu>(a => a.AbilityInfoPanel = infoPanel);
        Obj("Content-Abilities", abilities);
        GameObject learn = Obj("CharacterAbility", chr);
        Obj("Content-Learn", learn);
        UIText("Text-AbilityName", learn);
        UIText("Text-AbilityDescription", learn);
        UIButton("Button-AbilityPurchase", learn, characterMenu, "PurchaseAbility");

        GameObject change = UIButton("ChangeChar", chr);
        change.With<Animator>();
        change.With<ChangeCharacter>(c => c.AbilityPanel = abilities);
        GameObject cancel = Obj("Cancel", chr);
        cancel.With<Animator>();
        // The CloseParentCanvas added in the argument sits on the cancel object itself, and its
        // listener calls CloseSpecificMenus with true.
        cancel.With<Button>().onClick.AddPersistentListener(cancel.With<CloseParentCanvas>(), "CloseSpecificMenus", true);

        // Inventory opens the menu by the name "InvMenu" with no canvas; Character passes an empty
        // name and the CharCanvas object.
        MenuButton("Button-Inventory", top, "InvMenu", null);
        MenuButton("Button-Character", top, "", chr);
        GameObject notes = Obj("NotesCanvas");
        notes.With<Canvas>();
        notes.With<Animator>();
        // Every note button shares these two texts, so choosing a note writes into the same name
        // and body.
        Text name = UIText("NoteName", notes), body = UIText("NoteBody", notes);
        GameObject panel = Obj("NotesSelectPanel", notes);
        foreach (string key in NoteKeys)
            UIButton("Note-" + key, panel).With<NoteButton>(b => { b.Name = key; b.NoteName = name; b.NoteBody = body; });
        GameObject close = Obj("Button-CloseNotes", Obj("Window", notes));
        close.With<Button>().onClick.AddPersistentListener(close.With<CloseParentCanvas>(), "Close", true);

        MenuButton("Button-Debug", top, "DebugMenu", null);
        MenuButton("Button-Notes", top, "", notes);
    }

    // A part of a menu that a tap may land on without closing it: where it is in the world, and its size on the screen.
    static GameObject Panel(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject panel = Obj(name, parent);
        panel.With<Animator>();
        panel.With<KeepOpenOnTap>();
        // For example, BackgroundPanel is placed at (-3, 0) and sized 400 by 600.
        panel.With<RectTransform>(r => { r.localPosition = new Vector3(x, y, 0); r.sizeDelta = new Vector2(width, height); });
        return panel;
    }

    static void MenuButton(string name, GameObject parent, string menu, GameObject target)
    {
        // Every menu button opens on "MenuHolderC", the canvas that FortPawprint places under
        // Menus.
        UIButton(name, parent).With<OpenMenu>(o => { o.MenuToOpen = menu; o.OpenOn = "MenuHolderC"; o.TargetCanvas = target; });
    }

    static void SlotButton(string name, GameObject parent, GameObject closer, string menu, string equipType)
    {
        GameObject button = Obj(name, parent);
        button.With<HoldButton>();
        button.With<Animator>();
        // Every slot button closes through the same EquipCloser given as TargetCloser.
        button.With<EquipButtons>(e => { e.menu = menu; e.equipType = equipType; e.TargetCloser = closer; });
        Obj("Text", button).With<Text>();
    }

    // A cat as the menu panels and the sidekick show it: the equipment sprites sit five levels below the panel.
    static void CatPanel(string name, GameObject parent)
    {
        GameObject cat = Obj("cat", Obj(name, parent));
        // The picker is added disabled.
        cat.With<PlayerSpritePicker>(p => p.enabled = false);
        GameObject body = Obj("body", Obj("cat-full", Obj("catContainer", cat)));
        // .gameObject goes back from the SpriteRenderer to its object, so a second component is
        // added to the same child.
        Obj("Headwear", body).With<SpriteRenderer>().gameObject.With<Headwear>();
        Obj("Bodywear", body).With<SpriteRenderer>().gameObject.With<Bodywear>();
        Obj("Bodywear-Back", body).With<SpriteRenderer>();
        Obj("Bodywear-Tail", body).With<SpriteRenderer>();
    }

    [Prefab("UI Prefabs/Button-ItemInScroll")]
    static GameObject ItemInScroll()
    {
        // Resources.Load runs this builder again on each load, so every load gets a new object.
        GameObject button = Obj("Button-ItemInScroll");
        button.With<Button>();
        button.With<Image>();
        UIText("ItemName", button);
        UIText("ItemCount", button);
        return button;
    }

    [Prefab("UI Prefabs/Button-EquipInScroll")]
    static GameObject EquipInScroll()
    {
        GameObject button = Obj("Button-EquipInScroll");
        button.With<Button>();
        button.With<ItemButton>();
        UIText("EquipName", button);
        UIText("EquipCount", button);
        return button;
    }

    [Prefab("UI Prefabs/Button-AbilityInScroll")]
    static GameObject AbilityInScroll()
    {
        GameObject button = Obj("Button-AbilityInScroll");
        button.With<Button>();
        // With<AbilityButton>() runs as an argument, so the AbilityButton sits on the prefab root
        // and the child Button-Info calls PopUp on it.
        UIButton("Button-Info", button, button.With<AbilityButton>(), "PopUp");
        UIText("AbilityName", button);
        UIText("AbilityCost", button);
        return button;
    }

    [Prefab("UI Prefabs/DebugMenu")]
    static GameObject DebugMenuPrefab()
    {
        GameObject debug = Obj("DebugMenu");
        debug.With<Canvas>();
        debug.With<Animator>();
        debug.With<CloseOnTapAway>();
        // SelectedItem is the dropdown's caption: Host.TypeInto writes the chosen option into the
        // first Text under the dropdown.
        UIText("SelectedItem", Obj("AddItemDropdown", debug).With<Dropdown>().gameObject);
        Obj("Dropdown-Quests", debug).With<Dropdown>();
        foreach (string b in new[] { "Save", "Load", "Reset", "AddItem", "AddItems", "HealthChange", "ExperienceToChange" })
            UIButton("Button-" + b, debug);
        foreach (string field in new[] { "HealthToChange", "ExperienceToChange", "ItemCountToAdd", "ItemsCountToAdd" })
            Obj(field, debug).With<InputField>();
        GameObject cancel = Obj("Button-Cancel", Obj("Window", debug));
        // Cancel sits under Window and calls Close on its own CloseParentCanvas with true.
        cancel.With<Button>().onClick.AddPersistentListener(cancel.With<CloseParentCanvas>(), "Close", true);
        // DebugMenu is added after every child above exists.
        debug.With<DebugMenu>();
        return debug;
    }
}
