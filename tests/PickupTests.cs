/*
 * Starts each test from the inherited NewGame script, then covers pickups, notes, the bridge,
 * talking to cats, the messages that conversations send, and the message box. Messages with
 * several arguments join them with '#'. World changes are recorded in
 * CurrentGameState.GeneralChanges under keys such as "item-fp-3" and "bridge-ww-3". The tests
 * leave a scene and come back to check that taken items stay gone and the placed bridge stays
 * placed. Count reads an item's quantity from the inventory by its item name.
 */
using System.Globalization;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PickupTests : Game
{
    static int Count(string item) { return CurrentGameState.inventory[Item.GetItemByName(item)]; }
    static Animator Anim(string path) { return GameObject.Find(path).GetComponent<Animator>(); }

    [Fact]
    public void PickingUpAddsToTheInventoryAndWhatWasTakenStaysGone()
    {
        Run(NewGame);
        // Health is set to 50 so the strawberry's effect can be seen as a rise to 51. Clicking the
        // basket only sends "take"; its fish arrive later with ReceiveItem.
        CurrentGameState.combatants[0].Health = 50;
        Run("click Stick\nclick Strawberry\nclick Basket\nframes 1");
        Assert.Equal(1, Count("Stick"));
        Assert.Null(GameObject.Find("Stick"));
        Assert.Equal(51, CurrentGameState.combatants[0].Health);
        Assert.Null(GameObject.Find("Strawberry"));
        Assert.Equal("take", Anim("Basket").triggers.Last());

        // ReceiveItem adds two Tasty Fish, marks item-fp-3 as changed and removes the basket. The
        // notification text is read back through Run's "show" output.
        Run("send Basket ReceiveItem\nframes 1");
        Assert.Equal(2, Count("Tasty Fish"));
        Assert.True(CurrentGameState.GeneralChanges["item-fp-3"]);
        Assert.Null(GameObject.Find("Basket"));
        Assert.Contains("Tasty Fish x2", Run("show NotificationCanvas # what the basket gave"));

        // The round trip goes to Whisker Woods and back. The basket must still be missing while
        // Orders, which was never taken, remains.
        Run("touch FPtoWW Player\nframes 2\nsend Fader ChangeScene\nframes 2\nsend Fader Destroy\ntouch WWtoFP Player\nframes 2\nsend Fader ChangeScene\nframes 2");
        Assert.Equal("Fort Pawprint", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Basket"));
        Assert.NotNull(GameObject.Find("Orders"));
    }

    [Fact]
    public void AReceivedNoteIsMarkedShownAndListed()
    {
        Run(NewGame);
        // Receiving the Orders note marks it as shown and sets the dialogue variable ReadOrders.
        // The note stays open with the player's mobility off until Button-CloseNotes turns it back
        // on.
        Run("click Orders\nframes 1\nsend Orders ReceiveItem\nframes 1");
        Assert.True(CurrentGameState.Notes.Single(n => n.Key.getName() == "Fort Pawprint Orders").Value);
        Assert.Equal("up", Anim("NotesCanvas").triggers.Last());
        Assert.Equal("True", DialogueLua.GetVariable("ReadOrders"));
        Assert.Equal("Fort Pawprint Orders", GameObject.Find("NoteName").GetComponent<UnityEngine.UI.Text>().text);
        Assert.StartsWith("\nFrom the Pen of the Irresistable Queen Clawdia", GameObject.Find("NoteBody").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(GameObject.Find("Orders"));
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        Run("click Button-CloseNotes");
        Assert.Equal("down", Anim("NotesCanvas").triggers.Last());
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);

        // After a day nap and scene reload, the notes list shows the received note's name and
        // "???" for FightLikeACat, which was not received. The last click, on the received note,
        // puts its name in NoteName.
        Run("send Truffle TakeNap Day\nframes 1\nsend Sleep LoadNewScene\nframes 2\nclick Button-Notes\nclick Note-FightLikeACat\nclick Note-FortPawprintOrders");
        Assert.Equal("up", Anim("NotesCanvas").triggers.Last());
        Assert.Equal("Fort Pawprint Orders", GameObject.Find("NotesCanvas/NotesSelectPanel/Note-FortPawprintOrders/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("???", GameObject.Find("NotesCanvas/NotesSelectPanel/Note-FightLikeACat/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Fort Pawprint Orders", GameObject.Find("NoteName").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void TheBridgeIsPlacedWithPlanksAndStaysPlaced()
    {
        Run(NewGame);
        // Touching the bridge trigger without planks does not raise the talk button. After Planks
        // is picked up, the same touch raises it.
        Run("touch FPtoWW Player\nframes 2\nsend Fader ChangeScene\nframes 2\nsend Fader Destroy\ntouch BridgeTrigger Player");
        Assert.False(Anim("Bridge/TalkButton").GetBool("TalkUp"));
        Run("leave BridgeTrigger Player\nclick Planks\ntouch BridgeTrigger Player");
        Assert.True(Anim("Bridge/TalkButton").GetBool("TalkUp"));
        // Placing the bridge fires "Place", records bridge-ww-3 and uses up the planks.
        Run("click TalkButton\nframes 1");
        Assert.Equal("Place", Anim("Bridge").triggers.Last());
        Assert.True(CurrentGameState.GeneralChanges["bridge-ww-3"]);
        Assert.Equal(0, Count("Planks"));

        Run("touch WWtoFP Player\nframes 2\nsend Fader ChangeScene\nframes 2\nsend Fader Destroy\ntouch FPtoWW Player\nframes 2\nsend Fader ChangeScene\nframes 2");
        // On re-entry the bridge animator receives only "Set", so the placed bridge is restored
        // without replaying "Place".
        Assert.Equal(new[] { "Set" }, Anim("Bridge").triggers);
    }

    [Fact]
    public void TalkingToACatStopsThePlayerAndFocusesTheCameraBetweenThem()
    {
        Run(NewGame);
        Run("touch Truffle/TalkTrigger Player");
        Assert.True(Anim("Truffle/TalkButton").GetBool("TalkUp"));
        // Clicking Truffle creates a TempConvoFocus object that the camera follows, turns off
        // player mobility, sets convoIn, and lowers the talk button.
        Run("click Truffle\nframes 2");
        GameObject focus = GameObject.Find("TempConvoFocus");
        Assert.NotNull(focus);
        Assert.Same(focus.transform, GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target);
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        Assert.True(Anim("MainCameraContainer").GetBool("convoIn"));
        Assert.True(Anim("Truffle/TalkButton").GetBool("TalkDown"));

        // EnablePlayerMobility undoes each of those steps: mobility comes back, the focus object
        // is destroyed, and the camera follows the player again.
        Run("send Truffle EnablePlayerMobility\nframes 1");
        Assert.True(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        Assert.Null(GameObject.Find("TempConvoFocus"));
        Assert.Same(GameObject.Find("Player").transform, GameObject.Find("MainCameraPlayerFollow").GetComponent<UnityStandardAssets._2D.Camera2DFollow>().target);

        // Clicking the talk button plays the UI click event and starts the conversation again,
        // creating a new focus object.
        Run("click Truffle/TalkButton");
        Assert.Equal("event:/UI/Click", FMODUnity.RuntimeManager.History.Last());
        Assert.NotNull(GameObject.Find("TempConvoFocus"));
    }

    [Fact]
    public void TheConversationsMessagesDoTheirWork()
    {
        Run(NewGame);
        Vector3 player = GameObject.Find("Player").transform.position;
        // The Stick count goes 3 given, 1 taken, leaving 2. Old Fish goes from the starting 3 to
        // 2. The notification reports the three sticks given.
        Run("send Truffle GiveItem Stick#3\nsend Truffle TakeItem Stick\nsend Truffle TakeItem Old Fish");
        Assert.Equal(2, Count("Stick"));
        Assert.Equal(2, Count("Old Fish"));
        Assert.Contains("Stick x3", Run("show NotificationCanvas"));

        // Arguments are name#x#y#z. The Gardener is placed at player + (1, 2, 0), then moved by
        // (1, 0, 0) from there, ending at player + (2, 2, 0).
        Run("send Truffle PlaceCharacterRelativeToPlayer Gardener#1#2#0\nsend Truffle PlaceCharacterRelativeToSelf Gardener#1#0#0");
        Assert.Equal(player + new Vector3(2, 2, 0), GameObject.Find("Gardener").transform.position);
        // The culture is restored in finally so that a failing Run cannot leave later code running
        // under the German culture.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a decimal comma: the sequencer's numbers keep their point
        try { Run("send Truffle PlaceCharacterRelativeToSelf Gardener#0.5#0#0"); }
        finally { CultureInfo.CurrentCulture = culture; }
        // The half-unit move on top of the earlier +2 must land at player x + 2.5, which shows
        // that "0.5" was not read as 5 or 0.
        Assert.Equal(player.x + 2.5f, GameObject.Find("Gardener").transform.position.x);
        // Flag 1 makes catContainer's x scale negative, and flag 0 makes it positive again.
        Run("send Truffle FlipCharacter Gardener#1\nframes 1");
        Assert.True(GameObject.Find("Gardener/catContainer").transform.localScale.x < 0);
        // a cat without a head, and one with a head pattern, flip too
        Run("send Truffle FlipCharacter sidekick#1");
        Assert.True(GameObject.Find("sidekick/cat").transform.localScale.x < 0);
        // An empty headPattern renderer is added under cat-full so the next flip goes through a
        // cat that has one.
        new GameObject("headPattern").AddComponent<SpriteRenderer>().transform.SetParent(GameObject.Find("Gardener/catContainer/cat-full").transform, false);
        Run("send Truffle FlipCharacter Gardener#0");
        Assert.True(GameObject.Find("Gardener/catContainer").transform.localScale.x > 0);

        // CreateObject instantiates the prefab as "NormalCat(Clone)". DestroyObject removes each
        // '#'-separated name. KillBoxColliderOn disables the Basket's BoxCollider2D.
        // PlayASpecificSound plays the given FMOD event path.
        Run("send Truffle CreateObject cat prefabs/NormalCat\nsend Truffle DestroyObject Strawberry#Stick\nsend Truffle KillBoxColliderOn Basket\nsend Truffle PlayASpecificSound event:/SFX/Meow");
        Assert.NotNull(GameObject.Find("NormalCat(Clone)"));
        Assert.Null(GameObject.Find("Strawberry"));
        Assert.Null(GameObject.Find("Stick"));
        Assert.False(GameObject.Find("Basket").GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("event:/SFX/Meow", FMODUnity.RuntimeManager.History.Last());

        Run("send Truffle ActivateChildOfObject Ambush\nsend Truffle StartSpecificBattleInChild CombatArea");
        Assert.True(GameObject.Find("Ambush/CombatArea").activeSelf);
        CombatStarter ambush = GameObject.Find("Ambush/CombatArea").GetComponent<CombatStarter>();
        // After two ScaleDown messages, CombatInactive deactivates the CombatArea object and
        // disables its CombatStarter. CombatActive is checked only for re-enabling the component.
        Run("send Ambush ScaleDown Ambush\nsend Ambush ScaleDown Ambush\nsend Ambush CombatInactive Ambush");
        Assert.False(ambush.gameObject.activeSelf);
        Assert.False(ambush.enabled);
        Run("send Ambush CombatActive Ambush");
        Assert.True(ambush.enabled);

        Run("send Truffle DisablePlayerMobility");
        Assert.False(GameObject.Find("Player").GetComponent<PlayerMobility>().enabled);
        // PopSidekick removes the sidekick object after a frame. The conversation's sidekick then
        // shows the name of the second starting combatant, "Sausage".
        Run("send Truffle PopSidekick\nframes 1");
        Assert.Null(GameObject.Find("sidekick"));
        Assert.Equal("Sausage", GameObject.Find("sidekickConvo").GetComponentInChildren<NameDisplay>().TextToDisplay);

        // Index 1 is the second starting combatant. FullRecovery must raise its health from 1 back
        // to MaxHealth.
        CurrentGameState.combatants[1].Health = 1;
        Run("send Truffle FullRecovery");
        Assert.Equal(CurrentGameState.combatants[1].MaxHealth, CurrentGameState.combatants[1].Health);
    }

    [Fact]
    public void TheMessageBoxStepsThroughItsLinesWithTheKeyA()
    {
        Run(NewGame);
        // Run returns the "show" output, where each displayed line appears as "label: ". No label
        // after the first frame means the box starts empty.
        Assert.DoesNotContain("label", Run("frames 1\nshow MessageManager"));
        Assert.Contains("label: Truffle\nlabel: The wealth of those societies", Run("key a\nframes 3\nshow MessageManager"));
        Assert.Contains("label: A commodity is", Run("key a\nframes 3\nshow MessageManager"));
        // The box closes after three more presses of the A key, at which point no label remains.
        Assert.DoesNotContain("label", Run("key a\nframes 3\nkey a\nframes 3\nkey a\nframes 3\nshow MessageManager"));
    }
}
