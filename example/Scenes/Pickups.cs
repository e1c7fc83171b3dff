// Picking things up, notes, the bridge and talking: Fort Pawprint's pickups, the cat Truffle who
// talks (and on whom the conversation's sequencer messages land), MessageManager's box; the bridge over in Whisker Woods.
using FMODUnity;
using UnityEngine;

public static partial class World
{
    [Prefab("Tools/NotificationText")]
    static GameObject NotificationText()
    {
        // A single object with a UI Text is all this prefab holds.
        GameObject text = Obj("NotificationText");
        text.With<UnityEngine.UI.Text>();
        return text;
    }

    [Scene("Fort Pawprint")]
    static void FortPawprintPickups()
    {
        // The stick is an ItemPickup named "Stick"; the planks in Whisker Woods follow the same
        // pattern with "Planks".
        Obj("Stick").At(3, -2).With<BoxCollider2D>().gameObject.With<ItemPickup>(p => p.ItemName = "Stick");
        Obj("Strawberry").At(-3, -2).With<BoxCollider2D>().gameObject.With<strawberry>();
        // The basket hands out two "Tasty Fish" under id "item-fp-3". The orders below give a note
        // and set "ReadOrders" true.
        Handout("Basket", 5, -3, "item-fp-3", p => { p.GivesItemName = "Tasty Fish"; p.GivesItemCount = 2; });
        Handout("Orders", -5, -3, "note-fp-1", p => { p.GivesNote = "Fort Pawprint Orders"; p.SetsVariableTrue = "ReadOrders"; });


        Obj("MessageManager").With<MessageManager>();
        GameObject ambush = Obj("Ambush").At(-10, -8);
        ambush.With<ChangeChildScale>();
        GameObject area = Obj("CombatArea", ambush);
        area.With<BoxCollider2D>(c => c.isTrigger = true);
        CombatPlaces(area.With<CombatStarter>(c => c.EncounterName = "Strays"), "Lost Dog");
        // The ambush's combat area is fully built first and then deactivated.
        area.SetActive(false);

        GameObject truffle = Cat("Truffle", 2, 3);
        // Truffle is an instance of the NormalCat prefab, so this "stop" replaces the
        // "randomTether" mode that the prefab sets.
        truffle.GetComponent<PlayerMobility>().mode = "stop";
        DialogueInteract talk = truffle.With<DialogueInteract>();
        truffle.With<GeneralFunctions>();
        // The NameDisplay found here is the one on the prefab's TalkTrigger child.
        truffle.GetComponentInChildren<NameDisplay>().TextToDisplay = "Truffle";
        GameObject button = truffle.transform.Find("TalkButton").gameObject;
        // Clicking the cat's TalkButton calls Interaction on Truffle's DialogueInteract.
        button.With<UnityEngine.UI.Button>().onClick.AddPersistentListener(talk, "Interaction");
        button.With<StudioEventEmitter>(e => e.Event = "event:/UI/Click");
        button.With<PlaySoundOnClick>();
    }

    // A world object whose GeneralChanges flag says whether it has been taken; its "take" clip hands out what it holds.
    static GeneralChangesManager Handout(string name, float x, float y, string id, System.Action<GeneralChangesManager> init)
    {
        GameObject go = Obj(name).At(x, y);
        go.With<BoxCollider2D>();
        go.With<Animator>();
        Obj("TalkButton", go).With<Animator>();
        // ChangeType and the id are set before init runs, so init can add fields or overwrite
        // these two.
        return go.With<GeneralChangesManager>(p => { p.ChangeType = "DestroyOnTrue"; p.GeneralChangesID = id; init(p); });
    }

    [Scene("Whisker Woods")]
    static void WhiskerWoodsBridge()
    {
        Obj("NotificationCanvas").With<Canvas>();
        Obj("Planks").At(-4, 2).With<BoxCollider2D>().gameObject.With<ItemPickup>(p => p.ItemName = "Planks");
        GameObject bridge = Obj("Bridge").At(6, 4);
        bridge.With<Animator>();
        BridgeController controller = bridge.With<BridgeController>(b => b.GeneralChangeId = "bridge-ww-3");
        UIButton("TalkButton", bridge, controller, "PlaceBridge").With<Animator>();
        // The trigger's NameDisplay requires "Planks", the item the pickup above gives.
        Obj("BridgeTrigger", bridge).With<CircleCollider2D>(c => { c.isTrigger = true; c.radius = 2; }).gameObject.With<NameDisplay>(n => n.RequiresItem = "Planks");
    }
}
