/*
 * Starts each test from the inherited NewGame script, then checks overworld behaviour: pointer
 * walking with sorting order and camera follow, footstep clips and FMOD events, the movement modes
 * of nearby cats, scene exits and where the player lands, night naps, music parameters and cat
 * faces. Anim finds an object by name or path and returns its Animator. Music keeps only the
 * events in RuntimeManager.Playing whose path starts with "event:/Music/", so a scene test can
 * require exactly one music event after a change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OverworldTests : Game
{
    static Animator Anim(string path) { return GameObject.Find(path).GetComponent<Animator>(); }
    /// <summary>
    /// Filtering on the "event:/Music/" prefix keeps footstep and UI events out, so an exact array
    /// check fails if the previous scene's music is still playing.
    /// </summary>
    static string[] Music() { return FMODUnity.RuntimeManager.Playing.Where(e => e.StartsWith("event:/Music/")).ToArray(); }

    [Fact]
    public void HoldingThePointerWalksTheCatThereWithStepsAndCameraAndReleasingStopsIt()
    {
        Run(NewGame);
        GameObject player = GameObject.Find("Player"), camera = GameObject.Find("MainCameraPlayerFollow");
        Vector3 start = player.transform.position, cameraStart = camera.transform.position;

        // The pointer is held at screen point (1000, 360) for 40 frames. The cat must move more
        // than one unit right, walk, and face direction 1.
        Run("mouse 1000 360\nframes 40");
        Animator body = Anim("Player/catContainer/cat-full");
        Assert.True(player.transform.position.x > start.x + 1);
        Assert.True(camera.transform.position.x > cameraStart.x);
        Assert.True(body.GetBool("isWalk"));
        Assert.Equal(1, body.GetInteger("direction"));
        // The sorting order follows -100 times y to within one. For example, at y = 2.5 the order
        // is about -250.
        Assert.InRange(player.GetComponentInChildren<SpriteRenderer>().sortingOrder + player.transform.position.y * 100, -1f, 1f);

        Assert.Equal(-150, GameObject.Find("Tree/Trunk").GetComponent<SpriteRenderer>().sortingOrder);
        // Leaving the Stairs trigger moves the player's renderer to the Standing1 layer, while the
        // tree trunk keeps its fixed order of -150.
        Run("leave Stairs Player");
        Assert.Equal("Standing1", player.GetComponentInChildren<SpriteRenderer>().sortingLayerName);

        AudioSource leg = GameObject.Find("Player/catContainer/cat-full/legs1").GetComponent<AudioSource>();
        // PlaySound with footstep1 sets a "Short Walk Grass" clip on legs1 and plays it. With
        // "run" the clip becomes a "Long Walk Grass" clip.
        Run("send catContainer PlaySound footstep1");
        Assert.StartsWith("Short Walk Grass ", leg.clip.name);
        Assert.True(leg.isPlaying);
        // The FMOD instance count is taken before CatStep, so the comparison below covers only the
        // step's own event.
        int instances = FMODUnity.RuntimeManager.Instances;
        Run("send catContainer PlaySound run\nsend Player/catContainer/cat-full CatStep legs1");
        Assert.StartsWith("Long Walk Grass ", leg.clip.name);
        Assert.Equal("event:/SFX/Footsteps", FMODUnity.RuntimeManager.History.Last());
        Assert.Equal(instances, FMODUnity.RuntimeManager.Instances); // the step's sound is released

        // After release, 60 frames let the cat come to rest. Then 10 more frames must leave its
        // position exactly unchanged and isWalk off.
        Run("mouse up\nframes 60");
        Vector3 stopped = player.transform.position;
        Run("frames 10");
        Assert.Equal(stopped, player.transform.position);
        Assert.False(body.GetBool("isWalk"));
    }

    [Fact]
    public void TheCatHeadsForThePointerEvenWhenTheCameraLagsBehindIt()
    {
        Run(NewGame);
        // After walking right for 40 frames, the pointer moves to x 700. The cat's screen x is
        // still above 700, so a negative horizontal input shows the direction comes from the
        // pointer relative to the cat's screen position.
        Run("mouse 1000 360\nframes 40\nmouse 700 360\nframes 1");
        GameObject player = GameObject.Find("Player");
        Assert.True(Camera.main.WorldToScreenPoint(player.transform.position).x > 700);
        Assert.True(player.GetComponent<PlayerMobility>().inputHorizontal < 0);
    }

    [Fact]
    public void ANearbyCatLeavesItsWanderToComeToThePlayer()
    {
        Run(NewGame);
        GameObject gardener = GameObject.Find("Gardener");
        Run("frames 5");
        Assert.Equal("randomTether", gardener.GetComponent<PlayerMobility>().mode);
        // The player is put two units right of the Gardener. After 30 frames the cat must switch
        // from randomTether to ToPlayer and move right, toward the player.
        GameObject.Find("Player").transform.position = gardener.transform.position + new Vector3(2, 0, 0);
        Run("frames 30");
        Assert.Equal("ToPlayer", gardener.GetComponent<PlayerMobility>().mode);
        Assert.True(gardener.GetComponent<Rigidbody2D>().velocity.x > 0);

        // one without a tether, far from the world's origin, comes too
        Run("send Truffle CreateObject cat prefabs/NormalCat");
        GameObject stray = GameObject.Find("NormalCat(Clone)");
        // Tether radius 0 and mode "random" take this cat off any tether. The added collider of
        // radius 3 reaches the player, who is placed two units to the right at (12, 10).
        stray.GetComponent<PlayerMobility>().tetherRadius = 0;
        stray.GetComponent<PlayerMobility>().mode = "random";
        stray.AddComponent<CircleCollider2D>().radius = 3;
        stray.transform.position = new Vector3(10, 10, 0);
        GameObject.Find("Player").transform.position = new Vector3(12, 10, 0);
        Run("frames 30");
        Assert.Equal("ToPlayer", stray.GetComponent<PlayerMobility>().mode);
    }

    [Fact]
    public void AnExitLeadsToWhiskerWoodsAndItsExitBackLandingAtThePairedExits()
    {
        Run(NewGame);
        // Touching FPtoWW and sending ChangeScene loads Whisker Woods with the player at (-18, 0,
        // 0). The music list must hold only that area's event.
        Run("touch FPtoWW Player\nframes 2\nsend Fader ChangeScene\nframes 2");
        Assert.Equal("Whisker Woods", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(-18, 0, 0), GameObject.Find("Player").transform.position);
        Assert.Equal(new[] { "event:/Music/Whisker Woods" }, Music());

        Run("send Fader Destroy\nframes 1\ntouch WWtoFP Player\nframes 2\nsend Fader ChangeScene\nframes 2");
        Assert.Equal("Fort Pawprint", SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector3(18, 0, 0), GameObject.Find("Player").transform.position);
        // The camera's x is compared with a precision of 1 decimal, so it must have caught up with
        // the player at x 18 by this point.
        Assert.Equal(18, GameObject.Find("MainCameraPlayerFollow").transform.position.x, 1);
        Assert.Equal(new[] { "event:/Music/Fort Pawprint" }, Music());
    }

    [Fact]
    public void ANapAtNightHealsReloadsTheSceneAndShowsTheNight()
    {
        Run(NewGame);
        CurrentGameState.combatants[0].Health = 5;
        // The nap runs as a sequence of Sleep messages in order: recovery, sound, scene refresh,
        // 40 frames, then the new scene load. Health set to 5 must come back to MaxHealth.
        Run("send Truffle TakeNap Night\nframes 1\nsend Sleep FullRecovery\nsend Sleep PlaySound\nframes 1\nsend Sleep RefreshScene\nframes 40\nsend Sleep LoadNewScene\nframes 2");
        Assert.Equal(CurrentGameState.combatants[0].MaxHealth, CurrentGameState.combatants[0].Health);
        Assert.Equal("Night", CurrentGameState.TimeOfDay);
        // At night the Gardener is absent and NightWatch is present. The ambient light and music
        // also switch to their night values.
        Assert.Null(GameObject.Find("Gardener"));
        Assert.NotNull(GameObject.Find("NightWatch"));
        Assert.Equal(new Color(0.32f, 0.4f, 0.85f), RenderSettings.ambientLight);
        Assert.Equal(new[] { "event:/Music/Fort Pawprint Night" }, Music());
        Run("send Sleep DestroyParent\nframes 1");
        Assert.Null(GameObject.Find("Sleep"));
    }

    [Fact]
    public void TheMusicFadeStopsWhenMusicFadeReachesItsTopAndTheIntroParameterIsSet()
    {
        Run(NewGame);
        MusicSingleton music = GameObject.Find("MusicPlayer").GetComponent<MusicSingleton>();
        // Turning the fade on and waiting 40 frames must clear the flag by itself, with "Music
        // Fade" ending between 3 and 3.2.
        music.FadingMusic = true;
        Run("frames 40");
        Assert.False(music.FadingMusic);
        Assert.InRange(music.Music["Music Fade"], 3f, 3.2f);
        Run("send Truffle RaiseMusicIntroParam");
        Assert.Equal(1f, music.Music["Area Introduction"]);
    }

    [Fact]
    public void AnUnknownPairedExitLeavesThePlayerWhereItStands()
    {
        Run(NewGame);
        GameObject player = GameObject.Find("Player");
        Vector3 before = player.transform.position;
        // A PairedExit name that matches no exit leaves AssignPosition with nothing to move the
        // player to, so the position is unchanged.
        CurrentGameState.PairedExit = "Nowhere";
        player.GetComponent<PlayerPosition>().AssignPosition();
        Assert.Equal(before, player.transform.position);
    }

    [Fact]
    public void EveryFootstepClipIsPlayed()
    {
        Run(NewGame);
        AudioSource leg = GameObject.Find("legs2").GetComponent<AudioSource>();
        // PlaySound is called 30 times on legs2, and the distinct clip names are sorted. The exact
        // comparison fails if any of the three grass clips never appears or if any other clip
        // does.
        var names = Enumerable.Range(0, 30).Select(_ => { Run("send catContainer PlaySound footstep2"); return leg.clip.name; }).Distinct().OrderBy(n => n);
        Assert.Equal(new[] { "Short Walk Grass 1", "Short Walk Grass 2", "Short Walk Grass 3" }, names);
    }

    [Fact]
    public void TheWoodsWaterWindGrassAndCatFacesMove()
    {
        Run(NewGame);
        Run("touch FPtoWW Player\nframes 2\nsend Fader ChangeScene\nframes 60");
        // After 60 frames in Whisker Woods, the Wind object's x must lie between -74 and 75.
        Assert.InRange(GameObject.Find("Wind").transform.position.x, -74f, 75f);
        Run("frames 160");
        Assert.Contains("start", Anim("Water").triggers);
        // Touching TallGrass sets Disrupted on its animator, and leaving clears it again.
        Run("touch TallGrass Player");
        Assert.True(Anim("TallGrass").GetBool("Disrupted"));
        Run("leave TallGrass Player");
        Assert.False(Anim("TallGrass").GetBool("Disrupted"));

        GameObject stray = GameObject.Find("Stray");
        // Facing left shows body sprite 0. Once the player is three units to the right, the Stray
        // switches to ChasePlayer and its body sprite becomes 1.
        stray.GetComponent<PlayerMobility>().changeDirection("left");
        Run("frames 1");
        Assert.Equal("Stray-body-0", stray.transform.Find("cat-full/body").GetComponent<SpriteRenderer>().sprite.name);
        GameObject.Find("Player").transform.position = stray.transform.position + new Vector3(3, 0, 0);
        Run("frames 2");
        Assert.Equal("ChasePlayer", stray.GetComponent<PlayerMobility>().mode);
        Run("frames 2");
        Assert.Equal("Stray-body-1", stray.transform.Find("cat-full/body").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ACatFaceBlinksAndChangesExpression()
    {
        Run(NewGame);
        GameObject face = GameObject.Find("Truffle").transform.Find("catContainer/cat-full/headContainer/face").gameObject;
        // After 260 frames Truffle's face has received a "sleep" trigger and shows the first blink
        // sprite.
        Run("frames 260");
        Assert.Contains("sleep", face.GetComponent<Animator>().triggers);
        Assert.Equal("expression-blink-0", face.GetComponent<SpriteRenderer>().sprite.name);
        // The '#' separates the message's arguments: the cat's name and the expression, which
        // becomes the face's latest trigger.
        Run("send Truffle ChangeExpression Truffle#happy");
        Assert.Equal("happy", face.GetComponent<Animator>().triggers.Last());
    }
}
