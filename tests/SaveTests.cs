/*
 * Drives whole play sessions through Run scripts and checks that saving and loading carry the game
 * state back. The first test fills the state, records Host.State, saves, resets and loads from the
 * title, then compares. The second checks that a save waits for the save graphic's Saved signal
 * and keeps the previous file as a backup.
 */
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : Game
{
    // A new game in Fort Pawprint, the player walked off the TStoFP start point.
    const string NewGameAndWalk = NewGame + "\nmouse 900 200\nframes 20\nmouse up\nframes 5";

    /// <summary>
    /// Builds a path inside Unity's persistent data folder, where the backup save file is looked
    /// for.
    /// </summary>
    static string SavePath(string file) { return Path.Combine(Application.persistentDataPath, file); }

    [Fact]
    public void SaveResetAndLoadFromTheTitleBringsTheGameBack()
    {
        Run(NewGameAndWalk);
        Item.item.AddItem("Planks", 2);
        CurrentGameState.shinies = 4321;
        CurrentGameState.GeneralChanges["item-fp-3"] = true;
        // The note key is taken from the state's own dictionary by matching names, so the flag is
        // set on an entry already there.
        INote note = CurrentGameState.Notes.Keys.First(n => n.getName() == new ConcreteNote().GetNote("FightLikeACat").getName());
        CurrentGameState.Notes[note] = true;
        CombatantFull.CatSave nugget = CurrentGameState.combatants[0];
        nugget.Health = 40;
        nugget.Level = 3;
        nugget.EquippedCollar = (Item.item.Collar)Item.GetItemByName("Nugget's Worn Collar");
        CurrentGameState.TimeOfDay = "Night";
        CurrentGameState.Shops["PromoShop1"][CurrentGameState.Shops["PromoShop1"].Keys.First(i => i.Name == "Stick")] = 7;
        CurrentGameState.GameStats.ShopsLastRestocked = System.DateTime.Now; // no restock on the clock's next minute
        DialogueLua.SetVariable("MetPromo", true);
        Vector3 place = GameObject.Find("Player").transform.position;
        // Snapshot taken before saving; everything set above has to come back through the load to
        // match it.
        string saved = Host.State();

        // SaveGame starts the save and Saved ends the graphic's cycle; the reset must then leave
        // the party empty.
        Run("send SaveGraphic SaveGame\nsend SaveGraphic Saved\nclick Button-ResetGame\nframes 1");
        Assert.Empty(CurrentGameState.combatants);
        // Cleared here so that a True after loading can only come from the save.
        DialogueLua.SetVariable("MetPromo", false);
        UserPreferences preferences = new GameObject("Options").AddComponent<UserPreferences>();
        CurrentGameState.Preferences = preferences;
        Run("click Button-Load\nframes 2");
        Assert.Same(preferences, CurrentGameState.Preferences); // not in the save: the current ones stay

        Assert.Equal("Fort Pawprint", SceneManager.GetActiveScene().name);
        Assert.Equal(place, GameObject.Find("Player").transform.position);
        string loaded = Host.State(); // the music follows the loaded time of day
        Assert.Equal(saved.Remove(saved.LastIndexOf("\nmusic")), loaded.Remove(loaded.LastIndexOf("\nmusic")));
        Assert.Contains("time: Night", saved);
        Assert.Contains("changes: item-fp-3", saved);
        Assert.Contains("level 3, HP 40/97", saved);
        Assert.Contains("collar Nugget's Worn Collar", saved);
        Assert.Contains("notes: " + note.getName(), saved);
        Assert.Equal(2, CurrentGameState.inventory[Item.GetItemByName("Planks")]);
        Assert.Equal(40, CurrentGameState.combatants[0].Health);
        Assert.Equal(7, CurrentGameState.Shops["PromoShop1"].First(p => p.Key.Name == "Stick").Value);
        Assert.Equal("True", DialogueLua.GetVariable("MetPromo"));
        // Loading must not leave a second Player object in the scene.
        Assert.Equal(1, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Player"));
        new PromoShop1();
        // Building the shop again after a load must not add a second special item.
        Assert.Single(CurrentGameState.ShopsSpecial["PromoShop1"]);
    }

    [Fact]
    public void AnotherSaveWaitsForTheSaveGraphicAndKeepsTheLastOneAsBackup()
    {
        Run(NewGameAndWalk);
        Run("send SaveGraphic SaveGame");
        Assert.Contains("Saved", GameObject.Find("SaveGraphic").GetComponent<Animator>().triggers);
        CurrentGameState.shinies = 1;
        Run("send SaveGraphic SaveGame");
        // The second SaveGame came before Saved, so the file still holds the first save's 10000
        // shinies.
        Assert.Equal(10000, GameState.LoadState().shinies);
        Run("send SaveGraphic Saved\nsend SaveGraphic SaveGame");
        // After Saved, a SaveGame writes again: 1 shiny reaches the file and the earlier save is
        // kept as SaveGameBackup.cat.
        Assert.Equal(1, GameState.LoadState().shinies);
        Assert.True(File.Exists(SavePath("SaveGameBackup.cat")));
    }
}
