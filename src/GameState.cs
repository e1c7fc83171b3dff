using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary; //This allows variables to be serialized
using System.IO;
using UnityEngine.SceneManagement;
using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// This class contains all of the gamestate variables, including current inventory, shop inventories,
/// the current position, notes received, etc.
/// </summary>
[Serializable()]
public class GameState
{
    public Dictionary<Item.item, int> inventory = new Dictionary<Item.item, int>();
    public string currentScene;
    public float[] currentPosition = new float[3];
    public cat catSpecs;
    public string mode;
    public string DialogueSaveData;
    public List<int> catSnaps = new List<int>();
    public int shinies;
    /// <summary>
    /// NonSerialized: never written to the save, so a loaded GameState always has null Preferences.
    /// </summary>
    [NonSerialized] public UserPreferences Preferences; 
    public Dictionary<INote, bool> Notes = new Dictionary<INote, bool>();
    public string TimeOfDay;
    public Dictionary<string, Dictionary<Item.item, int>> shops = new Dictionary<string, Dictionary<Item.item, int>>();
    public Dictionary<string, Dictionary<Item.item, int>> restock = new Dictionary<string, Dictionary<Item.item, int>>();
    public Dictionary<string, Dictionary<Item.item, int>> shopspspecial = new Dictionary<string, Dictionary<Item.item, int>>();
    public Dictionary<string, Dictionary<Item.item, int>> restockspecial = new Dictionary<string, Dictionary<Item.item, int>>();
    public List<CombatantFull.CatSave> combatants = new List<CombatantFull.CatSave>();
    public string ActiveCharacter;
    public string ActiveSidekick;
    public Dictionary<string, bool> generalChanges = new Dictionary<string, bool>();
    public GameStats gameStats = new GameStats();

    //This next set of functions are so that GameState can be retrieved from other classes/scripts
    public Dictionary<Item.item, int> Inventory
    {
        get { return inventory; }
        set { inventory = value; }
    }

    public List<int> CatSnaps
    {
        get { return catSnaps; }
        set { catSnaps = value; }
    }

    public float[] CurrentPosition
    {
        get { return currentPosition; }
        set { currentPosition = value; }
    }

    public string CurrentScene
    {
        get { return currentScene; }
        set { currentScene = value; }
    }

    public cat CatSpecs
    {
        get { return catSpecs; }
        set { catSpecs = value; }
    }

    public string Mode
    {
        get { return mode; }
        set { mode = value; }
    }

    public int Shinies
    {
        get { return shinies; }
        set { shinies = value; }
    }

    public List<CombatantFull.CatSave> Combatants
    {
        get { return combatants; }
        set { combatants = value; }
    }

    public Dictionary<string, bool> GeneralChanges
    {
        get { return generalChanges; }
        set { generalChanges = value; }
    }

    public GameStats GameStats
    {
        get { return gameStats; }
        set { gameStats = value; }
    }

    #region Game state changes
    /// <summary>
    /// ClearCurrentGameState must run first, because the Notes and Restock Add calls throw on a key
    /// that is already there.
    /// </summary>
    public void InitializeGame()
    {
        ClearCurrentGameState();

        // Set on this instance first, then copied to CurrentGameState below.
        ActiveCharacter = "Player";
        ActiveSidekick = "Sausage";
        CurrentGameState.mode = "explore";
        CurrentGameState.SpawnType = "Exit";
        CurrentGameState.PairedExit = "TStoFP";
        Item.InitializeInventory();
        InitializeNotes();
        InitializeShopInventories();
        CurrentGameState.combatants.Add(new CombatantFull.CatSave("Nugget"));
        CurrentGameState.ActiveCharacter = ActiveCharacter;
        CurrentGameState.ActiveSidekick = ActiveSidekick;
        CurrentGameState.combatants.Add(new CombatantFull.CatSave("Sausage"));
        InitializeGeneralChanges();
        InitializeGameStats();

        CurrentGameState.shinies = 10000;
    }
    #endregion

    #region Initialization
    /// <summary>
    /// Leaves catSnaps, position, scene, mode and Preferences as they are.
    /// </summary>
    public void ClearCurrentGameState()
    {
        CurrentGameState.inventory.Clear();
        CurrentGameState.Shops.Clear();
        CurrentGameState.ShopsSpecial.Clear();
        CurrentGameState.Restock.Clear();
        CurrentGameState.ShopsSpecialRestock.Clear();
        CurrentGameState.combatants.Clear();
        CurrentGameState.GeneralChanges.Clear();
        CurrentGameState.Notes.Clear();
    }

    public void InitializeNotes()
    {
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FortPawprintOrders"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FightLikeACat"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("CoriandersBlend"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("ShopScript"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("ReginaldsDreamDiary"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("Placeholder"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FetchNotesPage1"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FetchNotesPage2"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FetchNotesPage3"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FetchNotesPage4"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("FetchNotesPage5"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("TheCorvidCommonwealth"), false);
        CurrentGameState.Notes.Add(new ConcreteNote().GetNote("BarkplugsPlans"), false);
    }

    public void InitializeShopInventories()
    {
        // Only Shops is checked; the other three dictionaries must lack "PromoShop1" whenever
        // Shops does, or their Add throws.
        if (!CurrentGameState.Shops.ContainsKey("PromoShop1"))
        {
            Dictionary<Item.item, int> shopInventory = new Dictionary<Item.item, int>()
            {
                { new Item.item.LemonWedge(), 5 },
                { new Item.item.OldFish(), 5 },
                { new Item.item.Stick(), 15 },
                { new Item.item.LimeHelmet(), 1 },
                { new Item.item.UnicornHorn(), 1 }
            };
            CurrentGameState.Shops.Add("PromoShop1", shopInventory);

            Dictionary<Item.item, int> shopRestock = new Dictionary<Item.item, int>()
            {
                { new Item.item.LemonWedge(), 10 },
                { new Item.item.OldFish(), 10 },
                { new Item.item.Stick(), 25 }
            };
            CurrentGameState.Restock.Add("PromoShop1", shopRestock);

            Dictionary<Item.item, int> shopInventorySpecial = new Dictionary<Item.item, int>()
            {
                { new Item.item.LionMane(), 1 }
            };
            CurrentGameState.ShopsSpecial.Add("PromoShop1", shopInventorySpecial);

            Dictionary<Item.item, int> shopRestockSpecial = new Dictionary<Item.item, int>()
            {
                { new Item.item.LionMane(), 40 },
                { new Item.item.KnifefishCharm(), 50 },
                { new Item.item.PufferfishCharm(), 10 }
            };
            CurrentGameState.ShopsSpecialRestock.Add("PromoShop1", shopRestockSpecial);


        }
    }

    public void InitializeGeneralChanges()
    {
        // Keys take the form "type-area-n", from "item-fp-1" to "note-wwb-99": 4 × 8 × 99 = 3168
        // entries, all false.
        List<string> listOne = new List<string> { "fp", "ww", "wwc", "wwn", "wwl", "wwf", "wwh", "wwb" };
        List<string> listTwo = new List<string> { "item", "boulder", "bridge", "note" };

        foreach (string two in listTwo)
        {
            foreach (string one in listOne)
            {
                for (int i = 1; i < 100; i++)
                {
                    // Add throws on an existing key, so this instance's GeneralChanges must not
                    // already hold these keys.
                    GeneralChanges.Add(two + "-" + one + "-" + i.ToString(), false);
                }
            }
        }
        // CurrentGameState then shares this dictionary object rather than a copy.
        CurrentGameState.GeneralChanges = GeneralChanges;
    }


    public void InitializeGameStats()
    {
        GameStats.LastShopOpened = " ";
        

        CurrentGameState.GameStats = GameStats;
    }

    #endregion

    #region Save/Load

    public static void SaveGame()
    {
        if (!CurrentGameState.Saving)
        {
            // Set before any work, so a call made while it is true returns without saving.
            CurrentGameState.Saving = true;
            //initialized so I can use it to find saveblock
            GameObject[] SaveGUI = GameObject.FindObjectsOfType<GameObject>();
            foreach (GameObject g in SaveGUI)
            {
                if (g.name == "SaveGraphic")
                {
                    g.GetComponent<Animator>().SetTrigger("Saving");
                }
            }
            // These assignments share the live collections; their contents are written as they
            // stand when Serialize runs.
            GameState gameState = new GameState();
            gameState.CatSnaps = CurrentGameState.catSnaps;
            gameState.Inventory = CurrentGameState.inventory;
            gameState.CurrentPosition = GeneralManager.currentPosition();
            gameState.CurrentScene = SceneManager.GetActiveScene().name;
            gameState.CatSpecs = CurrentGameState.catSpecs;
            gameState.Mode = CurrentGameState.mode;
            gameState.Combatants = CurrentGameState.combatants;
            gameState.Shinies = CurrentGameState.shinies;
            gameState.Preferences = CurrentGameState.Preferences;
            gameState.GeneralChanges = CurrentGameState.GeneralChanges;
            gameState.shops = CurrentGameState.Shops;
            gameState.restock = CurrentGameState.Restock;
            gameState.shopspspecial = CurrentGameState.ShopsSpecial;
            gameState.restockspecial = CurrentGameState.ShopsSpecialRestock;
            gameState.Notes = CurrentGameState.Notes;
            gameState.ActiveCharacter = CurrentGameState.ActiveCharacter;
            gameState.ActiveSidekick = CurrentGameState.ActiveSidekick;
            gameState.TimeOfDay = CurrentGameState.TimeOfDay;
            gameState.GameStats = CurrentGameState.GameStats;
            gameState.DialogueSaveData = PersistentDataManager.GetSaveData();

            string savePath = Path.Combine(Application.persistentDataPath, "SaveGame.cat");
            string saveBackupPath = Path.Combine(Application.persistentDataPath, "SaveGameBackup.cat");
            // Before overwriting, the old save is read back and written to the backup file. If the
            // read or the backup write fails, the catch drops the error, no backup is made and
            // saving goes on.
            if (File.Exists(savePath))
            {
                FileStream fStreamTemp = new FileStream(savePath,
                       FileMode.Open);
                BinaryFormatter bFormatterTemp = new BinaryFormatter();
                // Only reading needs the binder; it limits which types a save file can produce.
                bFormatterTemp.Binder = new SaveBinder();
                try
                {
                    GameState gameStateTemp = (GameState)bFormatterTemp.Deserialize(fStreamTemp);
                    using (FileStream fStreamBackup = File.Open(saveBackupPath, FileMode.OpenOrCreate))
                    {
                        bFormatterTemp.Serialize(fStreamBackup, gameStateTemp);
                    }
                }
                catch { }
                // Must close before savePath is opened again below; the still-open read stream
                // would block that second open.
                fStreamTemp.Close();
            }
            FileStream fStream = new FileStream(savePath,
                       FileMode.OpenOrCreate);

            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(fStream, gameState);
            fStream.Close();

            foreach (GameObject g in SaveGUI)
            {
                if (g.name == "SaveGraphic"){
                    // Fired only after the file is closed.
                    g.GetComponent<Animator>().SetTrigger("Saved");
                }
            }
        }
    }
    //boilerplate? I think? "This is important to load the file"
    public static GameState LoadState()
    {
        //get the saved file
        string savePath = Path.Combine(Application.persistentDataPath, "SaveGame.cat");
        BinaryFormatter bFormatter = new BinaryFormatter();
        bFormatter.Binder = new SaveBinder();
        // FileMode.Open throws if no save file exists. The as cast yields null when the root
        // object is not a GameState.
        using (FileStream fStreamTemp = new FileStream(savePath,
                   FileMode.Open))
        {
            //more boilerplate
            return bFormatter.Deserialize(fStreamTemp) as GameState;
        }
    }

    public static void LoadGame()
    {
        //Go retrieve the save file :O
        GameState gameState = LoadState();
        // Scene, dictionaries and stats are taken over by reference. catSnaps, inventory and
        // combatants are copied into the existing collections, so other holders of those keep
        // seeing the loaded data.
        CurrentGameState.currentScene = gameState.CurrentScene;
        CurrentGameState.currentPosition = gameState.CurrentPosition;
        CurrentGameState.catSpecs = gameState.CatSpecs;
        CurrentGameState.mode = gameState.Mode;
        CurrentGameState.shinies = gameState.shinies;
        // Preferences are never in the save, so this always keeps the current ones.
        CurrentGameState.Preferences = gameState.Preferences ?? CurrentGameState.Preferences;
        CurrentGameState.GeneralChanges = gameState.GeneralChanges;
        CurrentGameState.Shops = gameState.shops;
        CurrentGameState.Restock = gameState.restock;
        CurrentGameState.ShopsSpecial = gameState.shopspspecial;
        CurrentGameState.ShopsSpecialRestock = gameState.restockspecial;
        CurrentGameState.GameStats = gameState.GameStats;
        CurrentGameState.Notes = gameState.Notes;
        CurrentGameState.ActiveCharacter = gameState.ActiveCharacter;
        CurrentGameState.ActiveSidekick = gameState.ActiveSidekick;

        CurrentGameState.catSnaps.Clear();
        foreach (int i in gameState.CatSnaps)
        {
            CurrentGameState.catSnaps.Add(i);
        }


        CurrentGameState.inventory.Clear();
        foreach (KeyValuePair<Item.item, int> pair in gameState.Inventory)
        {
            CurrentGameState.inventory.Add(pair.Key, pair.Value);
        }

        CurrentGameState.combatants.Clear();
        foreach (CombatantFull.CatSave catSave in gameState.Combatants)
        {
            CurrentGameState.combatants.Add(catSave);
        }

        CurrentGameState.TimeOfDay = gameState.TimeOfDay;
        //Load Dialogue database
        GameObject dialogue = UnityEngine.Object.Instantiate(Resources.Load("Tools/Dialogue Manager")) as GameObject;
        dialogue.name = "Dialogue Manager";
        UnityEngine.Object.DontDestroyOnLoad(dialogue);
        PersistentDataManager.ApplySaveData(gameState.DialogueSaveData);

        // Overrides the ActiveCharacter just loaded from the save.
        CurrentGameState.ActiveCharacter = "Player";

        GameObject player = UnityEngine.Object.Instantiate(Resources.Load("Player")) as GameObject;
        player.name = "Player";
        // Kept across scene loads so it survives LoadScene below.
        UnityEngine.Object.DontDestroyOnLoad(player);

        CurrentGameState.PairedExit = null;
        SceneManager.LoadScene(CurrentGameState.currentScene);

        // LoadScene completes on a later frame; the player is placed now and, being
        // DontDestroyOnLoad, keeps this position into the new scene.
        player.transform.position = new Vector3(CurrentGameState.currentPosition[0], CurrentGameState.currentPosition[1], CurrentGameState.currentPosition[2]);
    }
    #endregion

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
}

/// <summary>
/// Reads back only the types a save is made of: the game's own, and the values and collections that hold them.
/// </summary>
public class SaveBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Type.GetType returns null for an unknown name, which is rejected the same as a
        // disallowed type.
        Type type = Type.GetType(typeName + ", " + assemblyName);
        if (type == null || !Allowed(type)) throw new SerializationException("A save does not hold " + typeName);
        return type;
    }

    static bool Allowed(Type type)
    {
        if (type.IsArray) return Allowed(type.GetElementType());
        // Generic types need their definition and every argument allowed. For example,
        // Dictionary<string, Dictionary<Item.item, int>> passes: Dictionary is in
        // System.Collections.Generic, string is allowed, Item.item is the game's own and int is
        // primitive.
        if (type.IsConstructedGenericType) return Allowed(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), Allowed);
        return type.Assembly == typeof(GameState).Assembly || type.IsPrimitive || type == typeof(string) || type.Namespace == "System.Collections.Generic";
    }
}
