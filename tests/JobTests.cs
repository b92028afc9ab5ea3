/*
 * Drives a scripted example game through typed command scripts and checks the resulting scene,
 * saved preferences and printed log lines. Play joins a command script into lines, runs
 * Example.Run on it and returns everything written to the console during that run. P, Near and
 * Types then inspect the player, positions and placed blocks afterwards. Each test gets a fresh
 * preferences file, but several Play calls within one test share it, which is how saving and
 * remembered settings are checked across runs.
 */
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example on typed commands ("; " between lines) and reads the level or what was printed.
public class JobTests
{
    /// <summary>
    /// Every other prefix builds on Start, which waits six steps before any input is sent.
    /// </summary>
    const string Start = "wait 6; ";
    const string Rocket = Start + "click ToolSwitch; click SetRocket; ";
    /// <summary>
    /// The final tap already fires the launcher once, so FireTheLauncherOnceUntilItsShellExplodes
    /// can test that a second tap does not fire again.
    /// </summary>
    const string Launcher = Start + "key E; wait 1; key E; click ToolSwitch; click SetLauncher; wait 1; tap 900 150; ";
    const string Guy = Start + "click ToolSwitch; click SetGuy; wait 1; ";
    const string Materials = Start + "key E; click ToolSwitch; click SetCement; tap 900 150; click ToolSwitch; click SetBrick; tap 900 150; ";
    /// <summary>
    /// Kept as a field, not just returned, so that CollisionSoundOnlyWhenHitHard can read lines
    /// printed by Engine.Frame calls made after Play has returned.
    /// </summary>
    StringWriter output;

    /// <summary>
    /// Read again on each use, so after every Play it refers to whatever Example.player holds at
    /// that moment.
    /// </summary>
    playerCtrl P => Example.player;

    public JobTests()
    {
        // xUnit builds a new instance for each test, so every test starts without saved
        // preferences; File.Delete does not throw when the file is missing.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests.playerprefs");
        File.Delete(PlayerPrefs.path);
    }

    string Play(string commands, params string[] args)
    {
        output = new StringWriter();
        Console.SetOut(output);
        // For example, "wait 1; key E" becomes the two lines "wait 1" and "key E"; args are passed
        // on unchanged, such as "amazon" in StoreLink.
        Example.Run(new StringReader(commands.Replace("; ", "\n")), args);
        return output.ToString();
    }

    /// <summary>
    /// Allows a distance of up to 0.01, and the failure message prints the actual coordinates.
    /// </summary>
    static void Near(float x, float y, float z, Vector3 v) => Assert.True(Vector3.Distance(new Vector3(x, y, z), v) < 0.01f, v.x + " " + v.y + " " + v.z);

    /// <summary>
    /// Lists the blockType of each BlockHolder child in child order, so placing cement and then
    /// brick after the first block gives 1, 2, 3.
    /// </summary>
    int[] Types() => P.BlockHolder.Cast<Transform>().Select(b => b.GetComponent<myInfo>().blockType).ToArray();

    [Fact]
    public void OpenLevel()
    {
        Assert.Contains("Cover", Play("wait 5; show; wait 1; key E"));
        Assert.False(P.MenuObs.activeSelf || P.ToolSelector.activeSelf || P.Cover);
        Assert.Equal(new[] { 1 }, Types());
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
    }

    [Fact]
    public void Walk()
    {
        Play(Start + "hold 150 100 30; wait 5");
        Near(3f, 1f, 0f, P.transform.position);
        Near(100f, 100f, 0f, P.Joy.position);
    }

    [Fact]
    public void Jump()
    {
        Play(Start + "tap 900 50; wait 10");
        Assert.True(P.transform.position.y > 1.5f);
        // A new run starts over, and after 60 steps the jump has ended with the player back at
        // height 1.
        Play(Start + "tap 900 50; wait 60");
        Near(0f, 1f, 0f, P.transform.position);
    }

    [Fact]
    public void ToolSelector()
    {
        Play(Start + "click ToolSwitch; click SetLauncher");
        Assert.False(P.ToolSelector.activeSelf);
        Assert.True(P.launcherMesh.activeSelf);
        Assert.Same(P.launcherIcon, P.SelectedImage.sprite);
        Play(Start + "click ToolSwitch; click SetLauncher; click ToolSwitch; click SetWood");
        Assert.False(P.launcherMesh.activeSelf || P.ToolSelector.activeSelf);
        Assert.Same(P.woodIcon, P.SelectedImage.sprite);
    }

    [Fact]
    public void AimOnTheGroundAndAgainstAFace()
    {
        Play(Start);
        Near(0f, 2f, 8f, P.ghostBlock.position);
        Play(Start + "key E; wait 1");
        Near(0f, 2f, 4f, P.ghostBlock.position);
    }

    [Fact]
    public void GhostsSnapBesideABlockFollowTheToolAndHide()
    {
        Play(Start + "key E; hold 150 100 30; wait 1");
        Near(4f, 2f, 8f, P.ghostBlock.position);
        Play(Start + "key E; wait 1; click ToolSwitch; click SetRemover; wait 1");
        Near(0f, 2f, 8f, P.redGhost.position);
        Near(0f, -100f, 0f, P.ghostBlock.position);
        Play(Guy);
        Near(0f, 0f, 8f, P.ghostGuy.position);
        Assert.True(P.ghostGuy.forward.z < -0.99f);
    }

    [Fact]
    public void PlaceEachMaterial()
    {
        Assert.Contains("[sound] clickSound", Play(Materials));
        Assert.Equal(new[] { 1, 2, 3 }, Types());
        Near(0f, 2f, 0f, P.BlockHolder.GetChild(2).position);
        // Placing a guy and then a wood block and pressing E again is expected to leave no blocks
        // and no guy clone.
        Play(Start + "hold 100 140 460; click ToolSwitch; click SetGuy; key E; click ToolSwitch; click SetWood; key E");
        Assert.Empty(Types());
        Assert.DoesNotContain(Engine.roots, o => o.name == "Guy(Clone)");
    }

    [Fact]
    public void PlaceAGuyThatFallsAndRests()
    {
        Play(Guy + "tap 900 150; wait 30");
        Near(0f, 1f, 8f, Engine.roots.Single(o => o.name == "Guy(Clone)").transform.GetChild(0).position);
    }

    [Fact]
    public void RemoveABlock()
    {
        Play(Start + "key E; click ToolSwitch; click SetRemover; tap 900 150");
        Assert.Equal(0, P.BlockHolder.childCount);
    }

    [Fact]
    public void RemoveAWholeGuyOrABuildingBlockButNotTheGround()
    {
        Play(Guy + "tap 900 150; wait 30; click ToolSwitch; click SetRemover; tap 900 150");
        Assert.DoesNotContain(Engine.roots, o => o.name.StartsWith("Guy"));
        // Tapping the ground with the remover must leave Ground in place, while the later tap
        // removes one building block, leaving two.
        Play(Start + "click ToolSwitch; click SetRemover; tap 900 150; hold 150 100 120; tap 900 150");
        Assert.Contains(Engine.roots, o => o.name == "Ground");
        Assert.Equal(2, P.Building.transform.childCount);
    }

    [Fact]
    public void FireTheLauncherOnceUntilItsShellExplodes()
    {
        string shots = Play(Launcher + "tap 900 150");
        // Splitting on "launcherSound" gives two pieces, which means the sound was printed exactly
        // once despite the extra tap.
        Assert.Equal(2, shots.Split("launcherSound").Length);
        Assert.DoesNotContain("Booooom", shots);
        Assert.Contains("Booooom", Play(Launcher + "wait 3"));
        Assert.True(P.Shell.isKinematic);
        Near(0f, 0f, -2f, P.Shell.transform.localPosition);
        Play(Launcher + "click ToolSwitch; click SetRocket; wait 5");
        Assert.True(P.Shell.isKinematic);
    }

    [Fact]
    public void FireTheRocketAtTheGroundOrIntoTheAir()
    {
        Assert.Contains("Booooom", Play(Rocket + "tap 900 150; wait 5"));
        Assert.Same(Camera.main.transform, P.myRocket.transform.parent);
        string twice = Play(Rocket + "key E; click ToolSwitch; click SetWood; wait 20; click ToolSwitch; click SetRocket; key E; wait 5");
        // Three pieces means two explosions: one from the rocket fired before switching to wood
        // and one after switching back.
        Assert.Equal(3, twice.Split("Booooom").Length);
        Assert.False(P.myRocket.GetComponent<collisionBoom>().Flying);
        // Fired upward after the hold, the rocket has not exploded after 85 steps but has after
        // 92, so the explosion falls between those two waits.
        Assert.DoesNotContain("Booooom", Play(Rocket + "hold 100 140 460; tap 900 150; wait 85"));
        Assert.Contains("Booooom", Play(Rocket + "hold 100 140 460; tap 900 150; wait 92"));
    }

    [Fact]
    public void ExplosionBreaksLoosensAndPushes()
    {
        Assert.Contains("[particles] 1", Play(Start + "key E; hold 150 100 30; key E; hold 50 100 30; click ToolSwitch; click SetRocket; tap 900 150; wait 5"));
        Assert.Equal(0, P.BlockHolder.childCount);
        Assert.All(Engine.roots.Where(o => o.name == "Wood(Clone)"), b => Assert.False(b.GetComponent<Rigidbody>().isKinematic));
        Transform building = P.Building.transform;
        Assert.False(building.GetChild(0).GetComponent<Rigidbody>().isKinematic);
        Assert.True(building.GetChild(1).position.x > 12f);
        Assert.True(building.GetChild(2).GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CollisionSoundOnlyWhenHitHard()
    {
        Assert.Contains("[sound] WoodHit", Play(Launcher + "wait 3"));
        Play(Start + "key E");
        Rigidbody block = P.BlockHolder.GetChild(0).GetComponent<Rigidbody>();
        // Made non-kinematic so that the block falls from each height under physics.
        block.isKinematic = false;
        // The order matters because output keeps growing: 2.5 must run first so that the "no
        // sound" check does not see the WoodHit printed by the drop from 7.
        foreach (float height in new[] { 2.5f, 7f })
        {
            block.transform.position = new Vector3(0f, height, 8f);
            // Steps the engine directly, without Play, so Console still writes into the same
            // output.
            for (int i = 0; i < 60; i++)
            {
                Engine.Frame();
            }
            Assert.Equal(height > 3f, output.ToString().Contains("WoodHit"));
        }
    }

    [Fact]
    public void SaveAndLoadBlocks()
    {
        Play(Materials + "click ToolSwitch; click SaveBlocks; click ToolSwitch; click SetRemover; tap 900 150; click LoadBlocks");
        Assert.Equal(new[] { 1, 2, 3 }, Types());
        // A separate run with no blocks placed can only get 1, 2, 3 back from the preferences file
        // written by the first run's SaveBlocks.
        Play("wait 1; click LoadBlocks");
        Assert.Equal(new[] { 1, 2, 3 }, Types());
        Near(0f, 2f, 4f, P.BlockHolder.GetChild(1).position);
    }

    [Fact]
    public void MenuAndAd()
    {
        Play(Start + "click ToolSwitch; click MenuSwitch");
        Assert.True(P.MenuObs.activeSelf && P.gamesButton.activeSelf && !P.ToolSelector.activeSelf);
        Assert.Contains("[ad] interstitial Default", Play(Start + "click RandomGame; click MenuSwitch"));
        Assert.False(P.gamesButton.activeSelf);
    }

    [Fact]
    public void GrassIsRemembered()
    {
        Play(Start + "click GrassSwitch");
        // This second run reads the grass setting saved by the first run.
        Play("wait 1");
        Assert.False(P.grassToggle.isOn);
        Assert.Equal(0f, Terrain.activeTerrain.detailObjectDensity);
        // Switching grass back on restores a density of 0.5.
        Play("wait 1; click GrassSwitch");
        Assert.Equal(0.5f, Terrain.activeTerrain.detailObjectDensity);
    }

    [Fact]
    public void RemoveTheBuilding()
    {
        Play(Start + "click RemoveBuilding");
        // Both references must test false after the building is removed.
        Assert.False(P.Building || P.BuildingButton);
    }

    [Fact]
    public void ResetTheLevel()
    {
        Play(Start + "key E; click ResetLvl");
        Assert.True(P.Cover && P.MenuObs.activeSelf);
        Assert.Equal(0, P.BlockHolder.childCount);
    }

    [Fact]
    public void StoreLink()
    {
        Assert.Contains("[url] https://games.example/store/google", Play("click BridalorGames"));
        // The extra argument chooses the other store address.
        Assert.Contains("[url] https://games.example/store/amazon", Play("click BridalorGames", "amazon"));
    }
}
