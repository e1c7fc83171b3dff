/*
 * Holds game-wide state in static fields so it outlives scene loads without an instance. This
 * covers scene and position, the customised cat, currency, inventory and shop stock tables, notes,
 * combatants and flags. ResetGame returns this state to a fresh-game baseline.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

[Serializable]
public class CurrentGameState
{
    public static string currentScene;
    public static float[] currentPosition = new float[3];
    public static cat catSpecs;
    public static string mode;
    public static int shinies;
    public static UserPreferences Preferences;
    public static string PairedExit;
    public static string SpawnType;
    public static string LoadSceneTrigger;
    public static bool inConvo;
    public static GameStats GameStats;
    public static string battleOutput;
    /// <summary>
    /// Item-to-int tables. The shop tables are keyed by shop name, as ChangeANumber reads
    /// ShopsSpecial[CurrentShop.getName()].
    /// </summary>
    public static Dictionary<Item.item, int> inventory = new Dictionary<Item.item, int>();
    public static Dictionary<string, Dictionary<Item.item, int>> Shops = new Dictionary<string, Dictionary<Item.item, int>>();
    public static Dictionary<string, Dictionary<Item.item, int>> Restock = new Dictionary<string, Dictionary<Item.item, int>>();
    public static Dictionary<string, Dictionary<Item.item, int>> ShopsSpecial = new Dictionary<string, Dictionary<Item.item, int>>();
    public static Dictionary<string, Dictionary<Item.item, int>> ShopsSpecialRestock = new Dictionary<string, Dictionary<Item.item, int>>();

    public static Dictionary<INote, bool> Notes = new Dictionary<INote, bool>();

    public static List<int> catSnaps = new List<int>();
    public static List<CombatantFull.CatSave> combatants = new List<CombatantFull.CatSave>();
    public static Dictionary<string, bool> GeneralChanges = new Dictionary<string, bool>();

    public static bool Saving = false;
    public static string TimeOfDay = "Day";
    public static string ActiveCharacter = "Player";
    public static string ActiveSidekick = "Sausage";

    /// <summary>
    /// Destroys the Player, MusicPlayer and Dialogue Manager objects found by name, then clears the
    /// collections and resets the scalars. Preferences, battleOutput, ActiveCharacter and
    /// ActiveSidekick are left untouched, and catSpecs is replaced with a new cat rather than set
    /// to null.
    /// </summary>
    public static void ResetGame()
    {
        // Destroy takes effect at the end of the frame, so these objects can still be found by
        // name until then.
        GameObject.Destroy(GameObject.Find("Player"));
        GameObject.Destroy(GameObject.Find("MusicPlayer"));
        GameObject.Destroy(GameObject.Find("Dialogue Manager"));

        currentPosition = new float[3];
        currentScene = string.Empty;
        catSpecs = new cat();
        mode = string.Empty;

        Shops.Clear();
        Restock.Clear();
        ShopsSpecial.Clear();
        ShopsSpecialRestock.Clear();
        Notes.Clear();
        inventory.Clear();

        catSnaps.Clear();
        combatants.Clear();
        shinies = 0;

        PairedExit = string.Empty;
        SpawnType = string.Empty;
        TimeOfDay = "Day";
        LoadSceneTrigger = string.Empty;

        inConvo = false;

        GeneralChanges.Clear();
        GameStats = null;
        Saving = false;
    }

    /// <summary>
    /// Reads and writes the same static inConvo field.
    /// </summary>
    public static bool InConvo
    {
        get { return inConvo; }
        set { inConvo = value; }
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
