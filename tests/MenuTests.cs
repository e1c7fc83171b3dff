/*
 * Drives the overworld menus of a game begun afresh in Fort Pawprint. It covers opening and
 * closing menus through the holder and by taps, the inventory's tabs and item use, and the
 * character screen's stats, ability info and learning, equipment and charm slots. It also covers
 * the debug menu's reset, item, health, experience, save and load buttons. Each test feeds clicks,
 * typed values, sent animation events and frames to the host, then reads CurrentGameState's cat
 * saves and inventory, the labels and animator triggers in the scene, and the save file in the
 * folder the Game base made for it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts from the state left by this class's constructor, so the cats, their gear and
/// the inventory are those of a new game.
/// </summary>
public class MenuTests : Game
{
    /// <summary>
    /// Returns the first save with that name; the saves are read and changed in place, so what a
    /// test sets on one is what the menus see.
    /// </summary>
    static CombatantFull.CatSave Cat(string name) { return CurrentGameState.combatants.First(c => c.Name == name); }
    /// <summary>
    /// Reads the count kept for the item that Item.GetItemByName finds; tests set counts the same
    /// way before opening a menu.
    /// </summary>
    static int Count(string item) { return CurrentGameState.inventory[Item.GetItemByName(item)]; }
    static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static Animator Anim(string name) { return GameObject.Find(name).GetComponent<Animator>(); }
    /// <summary>
    /// Ends with a slash so that an item name can be appended to make the click path of that item's
    /// entry in the equipment list.
    /// </summary>
    const string E = "CharacterMenu/CharCanvas/EquippedPanel/Content-Equipment/";
    /// <summary>
    /// MovementAllowed on the Player's MouseMove2D is what the open and close checks read to tell
    /// whether a menu holds the player still.
    /// </summary>
    static bool PlayerMoves() { return GameObject.Find("Player").GetComponent<MouseMove2D>().MovementAllowed; }

    /// <summary>
    /// NewGame runs after the Game constructor has made a fresh host and save folder, so each test
    /// begins in Fort Pawprint.
    /// </summary>
    public MenuTests() { Run(NewGame); }

    [Fact]
    public void AMenuOpensIntoTheHolderStopsThePlayerAndItsCancelLetsHimMoveAndSaves()
    {
        // The click creates the menu, the frame lets it appear, and sending SetOpen plays the
        // opening animation's event by hand.
        Run("click Button-Debug\nframes 1\nsend DebugMenu SetOpen");
        GameObject debug = GameObject.Find("DebugMenu");
        Assert.Equal("MenuHolderC", debug.transform.parent.name);
        Assert.Contains("up", debug.GetComponent<Animator>().triggers);
        // An open menu stops the player.
        Assert.False(PlayerMoves());

        // Cancel both lowers the menu and writes the save file checked just below.
        Run("click Button-Cancel");
        Assert.Contains("down", debug.GetComponent<Animator>().triggers);
        Assert.True(PlayerMoves());
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame.cat")));

        // the closed menu no longer takes a tap inside another menu for a tap away
        Run("click Button-Inventory\nframes 1\nsend InvCanvas SetOpen");
        // The stub camera maps a world point to pixels: it starts from the screen's centre and
        // adds the offset from the camera times Screen.height / (2 x orthographicSize).
        Vector3 info = Camera.main.WorldToScreenPoint(GameObject.Find("ItemInfoContainer").GetComponent<RectTransform>().position);
        // The coordinates are truncated to whole pixels. The script presses there, waits a frame
        // and releases, as a real tap would.
        Run("mouse " + (int)info.x + " " + (int)info.y + "\nframes 1\nmouse up");
        // The player stays held because the tap fell inside the newly opened inventory; the closed
        // debug menu did not treat it as a tap outside.
        Assert.False(PlayerMoves());
    }

    [Fact]
    public void ATapOnAPartMarkedKeepOpenLeavesTheMenuOpenATapElsewhereClosesIt()
    {
        Run("click Button-Inventory\nframes 1\nsend InvCanvas SetOpen");
        Vector3 info = Camera.main.WorldToScreenPoint(GameObject.Find("ItemInfoContainer").GetComponent<RectTransform>().position);
        // ItemInfoContainer is the part marked to keep the menu open, so pressing over it must not
        // close the inventory.
        Run("mouse " + (int)info.x + " " + (int)info.y + "\nframes 1\nmouse up");
        Assert.DoesNotContain("down", Anim("BackgroundPanel").triggers);
        Assert.False(PlayerMoves());

        // A press near the screen's corner is outside every part of the inventory, which lowers
        // both its panel and its back button.
        Run("mouse 5 5\nframes 1\nmouse up");
        Assert.Contains("down", Anim("BackgroundPanel").triggers);
        Assert.Contains("down", Anim("InvBackButton").triggers);
        Assert.True(PlayerMoves());
    }

    [Fact]
    public void AMenuOpenedUnderALabelIsFoundAgainAndNotOpenedTwice()
    {
        // The button is given a label before the first click. The second click must then find the
        // menu made under that label instead of making a second DebugMenu, which Assert.Single
        // rules out.
        GameObject.Find("Button-Debug").GetComponent<OpenMenu>().AddLabel = "-Cheats";
        Run("click Button-Debug\nframes 1\nclick Button-Debug\nframes 1");
        Assert.Single(Object.FindObjectsOfType<DebugMenu>());
    }

    [Fact]
    public void InventoryListsTheUsableItemsAndAFishHealsWhileATreatBoostsForGood()
    {
        // Health is set on the save itself. 50 plus the fish's 20 gives the 70 checked below.
        Cat("Nugget").Health = 50;
        CurrentGameState.inventory[Item.GetItemByName("Shark Treat")] = 1;
        Run("click Button-Inventory\nframes 1");
        // Host.Show dumps the named object's children as text, one line per label, so these checks
        // read the item list as it is drawn.
        Assert.Contains("ItemName:   Old Fish", Host.Show("InvCanvas/BackgroundPanel/Content-Items"));
        Assert.Contains("ItemCount: x3", Host.Show("InvCanvas/BackgroundPanel/Content-Items"));

        Run("click InvCanvas/BackgroundPanel/Content-Items/Old Fish\nclick Button-UsePlayer\nframes 1");
        // The fish heals 20, from 50 to 70, and the count of 3 shown above falls to 2.
        Assert.Equal(70, Cat("Nugget").Health);
        Assert.Equal(2, Count("Old Fish"));

        // The values are taken before use, so that the treat is seen to raise the first permanent
        // boost by exactly 1 and leave health as it was.
        int strength = Cat("Sausage").StatsPermaBoost[0], health = Cat("Sausage").Health;
        Run("click InvCanvas/BackgroundPanel/Content-Items/Shark Treat\nclick Button-UseSidekick\nframes 1");
        Assert.Equal(strength + 1, Cat("Sausage").StatsPermaBoost[0]);
        Assert.Equal(health, Cat("Sausage").Health);
        // The only treat was used, so its count is 0.
        Assert.Equal(0, Count("Shark Treat"));

        // The accessories tab replaces the usable items with worn gear such as Nugget's collar.
        Run("click Button-Accessories\nframes 1");
        Assert.Contains("  Nugget's Worn Collar", Host.Show("InvCanvas/BackgroundPanel/Content-Items"));
        Assert.DoesNotContain("Old Fish", Host.Show("InvCanvas/BackgroundPanel/Content-Items"));
    }

    [Fact]
    public void TheCatsnapTabListsOnlyCatsnaps()
    {
        Run("click Button-Inventory\nframes 1\nclick Button-Catsnap\nframes 1");
        // The catsnap tab leaves out usable items such as the fish.
        Assert.DoesNotContain("Old Fish", Host.Show("InvCanvas/BackgroundPanel/Content-Items"));
    }

    [Fact]
    public void CharacterScreenShowsTheStatsAndSwitchesToTheSidekickWithHisAbilities()
    {
        Run("click Button-Character\nframes 1");
        Assert.Contains("up", Anim("CharacterPanel").triggers);
        Assert.Equal("Nugget", Text("Text-CharacterName"));
        Assert.Equal(Cat("Nugget").Health + " / " + Cat("Nugget").MaxHealth, Text("Text-HealthS"));

        // The ChangeChar click is followed by its SwitchCharacter animation event. Together they
        // make the sidekick active, and the name, the button label and the health all follow him.
        Run("click ChangeChar\nsend ChangeChar SwitchCharacter\nframes 1");
        Assert.Contains("r-up", Anim("ChangeChar").triggers);
        Assert.Equal("Sidekick", CurrentGameState.ActiveCharacter);
        Assert.Equal("Sausage", Text("Text-CharacterName"));
        Assert.Equal("Sausage", GameObject.Find("ChangeChar").GetComponentInChildren<Text>().text);
        Assert.Equal(Cat("Sausage").Health + " / " + Cat("Sausage").MaxHealth, Text("Text-HealthS"));
        // Group Pound is one of Sausage's abilities and not one of Nugget's, so its listing shows
        // the ability panel switched too.
        Assert.Contains("  Group Pound", Host.Show("Content-Abilities"));

        // UpdateAbility, sent by hand, fills the info panel with the ability whose Info button was
        // clicked. The description is compared with a fresh Scratch's own text.
        Run("click CharacterMenu/CharCanvas/AbilityPanel/Content-Abilities/Scratch/Button-Info\nsend AbilityInfoPanel UpdateAbility");
        Assert.Equal("Scratch", Text("Info-Title"));
        Assert.Equal(new Ability.Scratch(null).description, Text("Info-Description"));
    }

    [Fact]
    public void TheStatsCountTheEquipmentTheCatWearsAlready()
    {
        // The collar is put on Sausage's save before the screen opens. Its bonus must show after
        // the plus sign even though it was never equipped through the menu.
        Cat("Sausage").EquippedCollar = (Item.item.Collar)Item.GetItemByName("Nugget's God Collar");
        Run("click Button-Character\nframes 1\nclick ChangeChar\nsend ChangeChar SwitchCharacter\nframes 1");
        Assert.Equal("30 + 5", Text("Text-StrengthS"));
    }

    [Fact]
    public void ASlotButtonRightBelowItsRootStillOpensItsPanel()
    {
        Run("click Button-Character\nframes 1");
        // Moving the button up to sit directly under the menu's root checks that the panel it
        // opens is still found from there.
        GameObject.Find("Button-Ability").transform.SetParent(GameObject.Find("CharacterMenu").transform);
        Run("click Button-Ability");
        Assert.Contains("up", Anim("AbilityPanel").triggers);
    }

    [Fact]
    public void AnAbilityTheCatCanLearnIsBoughtWithItsOrbs()
    {
        CombatantFull.CatSave nugget = Cat("Nugget");
        // The ability is added to the cat's learnable list by hand. It is given exactly 10 orbs
        // more than it costs, so 10 must remain after buying it.
        Ability.ability swat = new Ability.HealingLick(null);
        nugget.canLearn.Add(swat);
        nugget.AbilityOrbs = swat.abilityOrbCost + 10;
        // Clicking Nugget's portrait opens his learning list, where the entry is found by the
        // ability's name. The purchase button then quotes its cost.
        Run("click Button-Character\nframes 1\nclick CharacterMenu/CharCanvas/Nugget\nclick CharacterMenu/CharCanvas/CharacterAbility/Content-Learn/" + swat.name);
        Assert.Equal("Purchase for " + swat.abilityOrbCost + " orbs", GameObject.Find("Button-AbilityPurchase").GetComponentInChildren<Text>().text);

        Run("click Button-AbilityPurchase\nframes 1");
        Assert.Equal(10, nugget.AbilityOrbs);
        Assert.Contains(swat, nugget.Abilities);
        // Buying moves the ability from the learnable list into the cat's abilities, leaving the
        // list empty.
        Assert.Empty(nugget.canLearn);
        Assert.Contains("  " + swat.name, Host.Show("Content-Abilities"));
    }

    [Fact]
    public void EquipmentGoesOnTheCatAndItsRigsAndComesBackToTheInventory()
    {
        CurrentGameState.inventory[Item.GetItemByName("Lime Helmet")] = 1;
        CurrentGameState.inventory[Item.GetItemByName("Shark Charm")] = 1;
        CurrentGameState.inventory[Item.GetItemByName("Banana Suit")] = 1;
        Run("click Button-Character\nframes 1\nclick Button-Headwear\nframes 1");
        Assert.Contains("up", Anim("EquippedPanel").triggers);
        // The headwear slot lists the helmet given to the inventory above.
        Assert.Contains("  Lime Helmet", Host.Show("Content-Equipment"));

        Run("click " + E + "Lime Helmet\nframes 1");
        CombatantFull.CatSave nugget = Cat("Nugget");
        Assert.Equal("Lime Helmet", nugget.EquippedHeadwear.Name);
        Assert.Equal(0, Count("Lime Helmet"));
        // The helmet leaves the inventory, and the beret it replaced comes back to it.
        Assert.Equal(1, Count("Nugget's Beret"));
        // Both the overworld cat and the menu's cat panel show the helmet's first sprite frame,
        // named with a -0 suffix; the body suit's sprite has no suffix.
        Assert.Equal("Lime Helmet-0", GameObject.Find("Player").GetComponentInChildren<Headwear>().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Lime Helmet-0", GameObject.Find("playerCatPanel").GetComponentInChildren<Headwear>().GetComponent<SpriteRenderer>().sprite.name);
        // Wearing the helmet adds its first ability to the cat's abilities.
        Assert.Contains(nugget.EquippedHeadwear.Abilities[0], nugget.Abilities);

        Run("click Button-Body\nframes 1\nclick " + E + "Banana Suit\nframes 1");
        Assert.Equal("Banana Suit", nugget.EquippedBody.Name);
        Assert.Equal("Banana Suit", GameObject.Find("Player").GetComponentInChildren<Bodywear>().GetComponent<SpriteRenderer>().sprite.name);

        // A collar has to be worn before its first charm slot can take the charm.
        Run("click Button-Collar\nframes 1\nclick " + E + "Nugget's Worn Collar\nframes 1\nclick Button-Slot1\nframes 1\nclick " + E + "Shark Charm\nframes 1");
        Assert.Equal("Shark Charm", nugget.EquippedCollar.Slot1.Name);
        Assert.Equal("Nugget's Worn Collar", Text("Text-CollarE"));
        Assert.Equal("Shark Charm", Text("Text-Slot1E"));
        // The strength label's bonus equals the sum of the charm's status effects' BuffStrength.
        Assert.EndsWith(" + " + new Item.item.SharkCharm().StatusEffects.Sum(s => s.BuffStrength), Text("Text-StrengthS"));

        CurrentGameState.inventory[Item.GetItemByName("Nugget's Nice Collar")] = 1;
        // Swapping collars returns the worn collar and the charm it held to the inventory, one
        // each.
        Run("click Button-Collar\nframes 1\nclick " + E + "Nugget's Nice Collar\nframes 1");
        Assert.Equal("Nugget's Nice Collar", nugget.EquippedCollar.Name);
        Assert.Equal(1, Count("Nugget's Worn Collar"));
        Assert.Equal(1, Count("Shark Charm"));

        // Remove takes the headwear off and UnequipCollar takes the collar off, each going back to
        // the inventory. The empty slot leaves the player's headwear sprite null.
        Run("click Button-Headwear\nframes 1\nclick Button-Remove\nframes 1\nclick Button-UnequipCollar");
        Assert.Null(nugget.EquippedHeadwear);
        Assert.Null(nugget.EquippedCollar);
        Assert.Equal(1, Count("Lime Helmet"));
        Assert.Equal(1, Count("Nugget's Nice Collar"));
        Assert.Null(GameObject.Find("Player").GetComponentInChildren<Headwear>().GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void UnequippingACollarReturnsItsCharmsWithIt()
    {
        CurrentGameState.inventory[Item.GetItemByName("Shark Charm")] = 1;
        // The collar goes on, the charm goes into its first slot, and then the collar comes off at
        // once.
        Run("click Button-Character\nframes 1\nclick Button-Collar\nframes 1\nclick " + E + "Nugget's Worn Collar\nframes 1\nclick Button-Slot1\nframes 1\nclick " + E + "Shark Charm\nframes 1\nclick Button-UnequipCollar");
        Assert.Null(Cat("Nugget").EquippedCollar);
        Assert.Equal(1, Count("Nugget's Worn Collar"));
        // The charm in the collar's slot is returned to the inventory along with the collar.
        Assert.Equal(1, Count("Shark Charm"));
    }

    [Fact]
    public void UnequippingACharmSlotThatTheCollarLacksChangesNothing()
    {
        // With no collar worn, unequipping a charm slot does nothing. The same holds for a slot
        // that the worn collar does not have.
        Run("click Button-Character\nframes 1\nclick Button-UnequipSlot1");
        Run("click Button-Collar\nframes 1\nclick " + E + "Nugget's Worn Collar\nframes 1\nclick Button-UnequipSlot2");
        Assert.Equal("Nugget's Worn Collar", Cat("Nugget").EquippedCollar.Name);
        // The empty slot's label reads None.
        Assert.Equal("None", Text("Text-Slot2E"));
    }

    [Fact]
    public void TheSidekicksOutfitGoesOnHisOwnRig()
    {
        CurrentGameState.inventory[Item.GetItemByName("Red Bow")] = 1;
        CurrentGameState.inventory[Item.GetItemByName("Banana Suit")] = 1;
        // Switching to Sausage first sends the gear chosen afterwards to his save and to the
        // sidekick's rig.
        Run("click Button-Character\nframes 1\nclick ChangeChar\nsend ChangeChar SwitchCharacter\nframes 1\nclick Button-Headwear\nframes 1\nclick " + E + "Red Bow\nframes 1"
            + "\nclick Button-Body\nframes 1\nclick " + E + "Banana Suit\nframes 1");
        Assert.Equal("Red Bow", Cat("Sausage").EquippedHeadwear.Name);
        // His beret goes back to the inventory, and Nugget's rig keeps its own beret.
        Assert.Equal(1, Count("Catmando Beret"));
        Assert.Equal("Red Bow-0", GameObject.Find("sidekick").GetComponentInChildren<Headwear>().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Banana Suit", GameObject.Find("sidekick").GetComponentInChildren<Bodywear>().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Nugget's Beret-0", GameObject.Find("Player").GetComponentInChildren<Headwear>().GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void DebugMenuResetGoesBackToTheTitleFromWhichANewGameStartsAfresh()
    {
        // Reset takes two frames to reach the title scene, where there is no Player and the party
        // is empty.
        Run("click Button-Debug\nframes 1\nclick Button-Reset\nframes 2");
        Assert.Equal("Title Screen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Player"));
        Assert.Empty(CurrentGameState.combatants);

        Run(NewGame);
        // The new game after a reset must leave exactly one Player in the scene and start again
        // with 10000 shinies.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Player");
        Assert.Equal(10000, CurrentGameState.shinies);
    }

    [Fact]
    public void DebugMenuGivesItemsHealsAddsExperienceSavesAndLoads()
    {
        // Each typed value goes into the named field before its button is pressed: 4 Tasty Fish, a
        // health change of -50 and 10 experience, followed by a save.
        Run("click Button-Debug\nframes 1\ntype AddItemDropdown Tasty Fish\ntype ItemCountToAdd 4\nclick Button-AddItem\n"
            + "type HealthToChange -50\nclick Button-HealthChange\ntype ExperienceToChange 10\nclick Button-ExperienceToChange\nclick Button-Save");
        Assert.Equal(4, Count("Tasty Fish"));
        // The result equals MaxHealth minus MaxHealth / 2 in integer division. For a maximum of 97
        // that is 97 - 48 = 49.
        Assert.Equal(Cat("Nugget").MaxHealth - Cat("Nugget").MaxHealth / 2, Cat("Nugget").Health);
        // The experience lands on Sausage's save.
        Assert.Equal(10, Cat("Sausage").Experience);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "SaveGame.cat")));

        // Shinies are changed after the save so that loading is seen to bring back the saved 10000
        // together with the fish, and a single Player.
        CurrentGameState.shinies = 1;
        Run("click Button-Load\nframes 2");
        Assert.Equal(10000, CurrentGameState.shinies);
        Assert.Equal(4, Count("Tasty Fish"));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Player");

        // with no save to read, the game goes on as it was
        File.Delete(Path.Combine(Application.persistentDataPath, "SaveGame.cat"));
        Run("click Button-Debug\nframes 1");
        // With the file deleted, the Load click lets a FileNotFoundException out of the host run.
        Assert.Throws<FileNotFoundException>(() => Run("click Button-Load"));
        Run("frames 2");
        // After the failed load the scene and the inventory are as they were before it.
        Assert.NotNull(GameObject.Find("Player"));
        Assert.Equal(4, Count("Tasty Fish"));
    }
}
