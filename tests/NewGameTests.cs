/*
 * Drives the title screen and the cat maker through command scripts passed to Run, then checks the
 * active scene, animator triggers, the saved cat specs in CurrentGameState and the world the
 * player enters. MakeCat and EnterWorld are scripts that tests join with a newline, and EnterWorld
 * follows MakeCat because it acts on the Fader that the save starts. CurrentGameState is static
 * and shared across the tests, so the reset test first changes its values and then checks that a
 * second new game restores them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets._2D;
using Xunit;

public class NewGameTests : Game
{
    // Title -> cat maker: a fat body with pattern 2, orange background and grey pattern, saved.
    const string MakeCat = @"click Button-NewGame
        frames 1
        click Button-StartEditing
        click Button-Body
        send EditCanvas partSelectorSwitchPart
        click Button-TypeNext
        click Button-PatternNext
        click Button-PatternNext
        frames 1
        click Colour-Orange
        click Button-Colouring
        send EditCanvas colouringUpdate
        click Colour-Grey3
        click Button-Save";
    /// <summary>
    /// Sends ChangeScene to the fader and waits a frame, then destroys the fader and waits two
    /// frames. The world test then expects no Fader object to remain.
    /// </summary>
    const string EnterWorld = @"send Fader ChangeScene
        frames 1
        send Fader Destroy
        frames 2";

    /// <summary>
    /// Counts every active Transform with this exact name, so a second copy of an object that
    /// survives a scene load shows up as a count above one.
    /// </summary>
    static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name); }

    [Fact]
    public void TitleScreenOpensAndClosesTheCreditsAndShowsOneLevelArt()
    {
        Run("click Button-Credits");
        Assert.True(GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled);
        Run("click Button-CloseCredits\nsend TitleLevelArt ChangeArt");
        Assert.False(GameObject.Find("CreditsCanvas").GetComponent<Canvas>().enabled);
        // Assert.Single with a predicate fails on zero or on two or more matches, so after
        // ChangeArt exactly one of the LevelArt objects must be active.
        Assert.Single(GameObject.Find("TitleLevelArt").GetComponent<TitleLevelArt>().LevelArt, a => a.activeSelf);
    }

    [Fact]
    public void CatMakerSavesTheChosenPartsAndColoursAndStartsTheFader()
    {
        Run(MakeCat);
        Assert.Equal("CustomizeCat", SceneManager.GetActiveScene().name);
        Assert.Contains("down", GameObject.Find("GreetingsCanvas").GetComponent<Animator>().triggers);
        // Assert.Equal on the array requires exactly these two triggers in this order: "up" and
        // then "switchColour".
        Assert.Equal(new[] { "up", "switchColour" }, GameObject.Find("EditCanvas").GetComponent<Animator>().triggers);
        cat specs = CurrentGameState.catSpecs;
        Assert.Equal(1, specs.PartType["body"]);
        Assert.Equal("Fat", specs.BodyType);
        Assert.Equal(2, specs.PatternType["body"]);
        // Colours are saved as four floats with alpha 1, so orange is stored as 0.95, 0.55, 0.2,
        // 1.
        Assert.Equal(new[] { 0.95f, 0.55f, 0.2f, 1f }, specs.BackgroundColor["body"]);
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 1f }, specs.PatternColor["body"]);
        Assert.Equal("catline-body-1-0", GameObject.Find("body").GetComponent<SpriteRenderer>().sprite.name);
        // The pattern sprite's leading 2 matches the saved pattern type, and its "body-1" matches
        // the part type in the line sprite name.
        Assert.Equal("2-body-1-0", GameObject.Find("bodyPattern").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("PATTERN", GameObject.Find("ColourPickerText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("Transition", GameObject.Find("Fader").GetComponent<Animator>().triggers);
    }

    [Fact]
    public void TypeCyclingWrapsAroundThePartsLimit()
    {
        // This script skips StartEditing. In MakeCat one TypeNext gives type 1, "Fat". Here one
        // TypePrevious from the first type gives 2, "Skinny", so stepping back wraps to the last
        // type.
        Run("click Button-NewGame\nframes 1\nclick Button-Body\nsend EditCanvas partSelectorSwitchPart\nclick Button-TypePrevious\nclick Button-Save");
        Assert.Equal(2, CurrentGameState.catSpecs.PartType["body"]);
        Assert.Equal("Skinny", CurrentGameState.catSpecs.BodyType);
    }

    [Fact]
    public void NewGameEntersFortPawprintAtTheTStoFPExitWearingTheChosenCat()
    {
        Run(MakeCat + "\n" + EnterWorld);
        GameObject player = GameObject.Find("Player");
        Assert.Equal("Fort Pawprint", SceneManager.GetActiveScene().name);
        Assert.Equal(GameObject.Find("StartPoint").transform.position, player.transform.position);
        // PairedExit stays null because no exit was used, so the player stands at StartPoint.
        Assert.Null(CurrentGameState.PairedExit);
        // A count of one for each of these objects shows that entering the world did not spawn a
        // duplicate Player or Dialogue Manager.
        Assert.Equal(1, Count("Player"));
        Assert.Equal(1, Count("Dialogue Manager"));
        Assert.Null(GameObject.Find("Fader"));
        Assert.Equal(player.transform, GameObject.Find("MainCameraPlayerFollow").GetComponent<Camera2DFollow>().target);
        Assert.Equal("FORT PAWPRINT", GameObject.Find("SceneText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(3, CurrentGameState.inventory[Item.GetItemByName("Old Fish")]);
        Assert.Equal(2, CurrentGameState.inventory[Item.GetItemByName("Lemon Wedge")]);
        Assert.Equal(1, CurrentGameState.inventory[Item.GetItemByName("Nugget's Worn Collar")]);
        Assert.Equal(1, CurrentGameState.inventory[Item.GetItemByName("Sausage's Worn Collar")]);
        Assert.Equal(new[] { "Nugget", "Sausage" }, CurrentGameState.combatants.Select(c => c.Name));
        Assert.Equal(10000, CurrentGameState.shinies);
        Assert.Equal("catline-body-1-0", GameObject.Find("body").GetComponent<SpriteRenderer>().sprite.name);
        // new Color with three arguments has alpha 1, so it equals the saved four-float orange on
        // the renderer.
        Assert.Equal(new Color(0.95f, 0.55f, 0.2f), GameObject.Find("bodyBackground").GetComponent<SpriteRenderer>().color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), GameObject.Find("bodyPattern").GetComponent<SpriteRenderer>().color);

        // a FatCat moves its legs once, as the fat body does
        GameObject fat = (GameObject)Object.Instantiate(Resources.Load("Player"));
        fat.GetComponentInChildren<PlayerSpritePicker>().FatCat = true;
        Run("frames 1");
        // The last argument makes xUnit round both values to 3 decimals before comparing them.
        Assert.Equal(-.15f, fat.transform.Find("catContainer/cat-full/legs1").localPosition.x, 3);
    }

    [Fact]
    public void ResetGoesToTitleAndASecondNewGameStartsClean()
    {
        Run(MakeCat + "\n" + EnterWorld);
        // These values are changed before the reset so that the later checks show they were
        // restored, not just left untouched.
        CurrentGameState.shinies = 5;
        CurrentGameState.combatants[0].Health = 1;
        CurrentGameState.TimeOfDay = "Night";
        Run("click Button-ResetGame\nframes 1");
        Assert.Equal("Title Screen", SceneManager.GetActiveScene().name);
        // The sum is zero only if neither the Player nor the Dialogue Manager was carried back to
        // the title.
        Assert.Equal(0, Count("Player") + Count("Dialogue Manager"));
        Assert.Empty(CurrentGameState.combatants);
        Assert.Empty(CurrentGameState.inventory);
        Run(MakeCat + "\n" + EnterWorld);
        Assert.Equal(1, Count("Player"));
        Assert.Equal(10000, CurrentGameState.shinies);
        Assert.Equal(3, CurrentGameState.inventory[Item.GetItemByName("Old Fish")]);
        Assert.All(CurrentGameState.combatants, c => Assert.Equal(c.MaxHealth, c.Health));
        Assert.Equal("Day", CurrentGameState.TimeOfDay);
    }
}
