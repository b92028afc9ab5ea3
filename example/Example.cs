// The host's part of the game: builds the level's objects as its scene would hold them, then plays them
// a frame at a time from commands typed one a line (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Example
{
    /// <summary>
    /// Set by BuildLevel on every build, so after a scene load it is the new player. Boomer copies
    /// it into each collisionBoom, so it must be set before the Shell and Rocket are made.
    /// </summary>
    public static playerCtrl player;
    /// <summary>
    /// True when any argument is exactly "amazon"; BuildLevel copies it into each newly built
    /// player.
    /// </summary>
    static bool amazon;

    public static void Main(string[] args) => Run(Console.In, args);

    public static void Run(TextReader input, string[] args)
    {
        amazon = Array.IndexOf(args, "amazon") >= 0;
        // ScreenPointToRay measures touches from the screen centre, here (500, 250), so "tap 500
        // 250" aims straight along the camera's view.
        Screen.width = 1000;
        Screen.height = 500;
        // Every index builds the same level. Open calls this now, and again whenever a frame ends
        // with a scene load queued.
        Engine.buildScene = index => BuildLevel();
        Engine.Open(0);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Command(words);
            }
        }
    }

    /// <summary>
    /// Each command runs whole frames and ignores extra words. A missing or unparsable word throws
    /// out of Run.
    /// </summary>
    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                Finger(words, TouchPhase.Began);
                Finger(words, TouchPhase.Ended);
                break;
            // hold x y n gives n held frames (Began, then Stationary) plus one Ended frame, so
            // "hold 500 250 3" runs four frames and n of 0 runs only the Ended one.
            case "hold":
                for (int i = 0; i < int.Parse(words[3]); i++)
                {
                    Finger(words, i == 0 ? TouchPhase.Began : TouchPhase.Stationary);
                }
                Finger(words, TouchPhase.Ended);
                break;
            case "key":
                // The key is down for exactly one frame, and the name must match a KeyCode member,
                // case included.
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                Input.keysDown.Clear();
                break;
            case "click":
                // The toggle flips before GrassSwitch is called, the order in which a clicked
                // Unity Toggle sets isOn and then calls its handler.
                if (words[1] == "GrassSwitch")
                {
                    player.grassToggle.isOn = !player.grassToggle.isOn;
                }
                // Only public methods are found; an unknown name or a method that takes parameters
                // throws.
                typeof(playerCtrl).GetMethod(words[1]).Invoke(player, null);
                Engine.Frame();
                break;
            case "wait":
                // Each frame is 0.02 s of game time, so "wait 50" advances one second.
                for (int i = 0; i < int.Parse(words[1]); i++)
                {
                    Engine.Frame();
                }
                break;
            case "show":
                Engine.roots.ForEach(root => Show(root.transform, 0));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static void Finger(string[] words, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.position = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        touch.phase = phase;
        // The list is cleared after this one frame, so no touch lasts into the next.
        Input.touches.Add(touch);
        Engine.Frame();
        Input.touches.Clear();
    }

    static void Show(Transform transform, int depth)
    {
        // An inactive object hides its whole subtree; positions print in world coordinates to at
        // most two decimals.
        if (transform && transform.gameObject.activeSelf)
        {
            Vector3 p = transform.position;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.##}, {3:0.##}, {4:0.##})", new string(' ', depth * 2), transform.gameObject.name, p.x, p.y, p.z));
            foreach (Transform child in transform)
            {
                Show(child, depth + 1);
            }
        }
    }

    static void BuildLevel()
    {
        // Ghost markers start below the ground. Child gives them no collider, so no ray or overlap
        // test finds them.
        Vector3 hidden = new Vector3(0f, -100f, 0f);
        // Centre y -0.5 and height 1 put the top at y 0, where the blocks' bottoms (centre 2, half
        // height 2) rest.
        Box("Ground", "Ground", null, new Vector3(0f, -0.5f, 0f), new Vector3(100f, 1f, 100f)).AddComponent<Terrain>().detailObjectDensity = 0.5f;
        GameObject building = new GameObject("Building");
        // Two blocks are stacked at x 12, meeting at y 4, and one sits beside them at x 16; they
        // are kinematic, so physics never moves them.
        foreach (Vector3 place in new[] { new Vector3(12f, 2f, 8f), new Vector3(12f, 6f, 8f), new Vector3(16f, 2f, 8f) })
        {
            Box("BuildingBlock", "Build", building.transform, place, new Vector3(4f, 4f, 4f)).AddComponent<Rigidbody>().isKinematic = true;
        }

        GameObject playerObject = Child("Player", null, new Vector3(0f, 1f, 0f));
        player = playerObject.AddComponent<playerCtrl>();
        playerObject.AddComponent<FirstPersonController>();
        player.AMAZON = amazon;
        GameObject camera = Child("Camera", playerObject.transform, new Vector3(0f, 0.8f, 0f));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The camera sits at world y 1.8, so aiming at the ground 8 units ahead tilts it down
        // about 13 degrees (atan of 1.8 over 8).
        camera.transform.LookAt(new Vector3(0f, 0f, 8f));
        player.launcherMesh = Child("Launcher", camera.transform, new Vector3(-0.5f, -0.3f, 0.5f));
        Transform tip = Child("Tip", player.launcherMesh.transform, new Vector3(0f, 0f, 1f)).transform;
        player.Shell = Boomer("Shell", tip, new Vector3(0f, 0f, -2f), new Vector3(0.3f, 0.3f, 0.3f), false);
        player.myRocket = Boomer("Rocket", camera.transform, new Vector3(0.6f, -0.2f, 0f), new Vector3(0.3f, 0.3f, 1f), true).gameObject;

        player.BlockHolder = new GameObject("BlockHolder").transform;
        player.Building = building;
        player.ghostBlock = Child("GhostBlock", null, hidden).transform;
        player.ghostBlock.localScale = new Vector3(4f, 4f, 4f);
        foreach (Vector3 side in new[] { new Vector3(-0.75f, 0f, 0f), new Vector3(0.75f, 0f, 0f), new Vector3(0f, 0f, -0.75f), new Vector3(0f, 0f, 0.75f) })
        {
            Child("GhostSide", player.ghostBlock, side);
        }
        player.ghostGuy = Child("GhostGuy", null, hidden).transform;
        player.redGhost = Child("RedGhost", null, hidden).transform;
        player.redGhost.localScale = new Vector3(4.1f, 4.1f, 4.1f);

        player.MenuObs = new GameObject("Menu");
        player.gamesButton = Child("GamesButton", player.MenuObs.transform, Vector3.zero);
        player.ToolSelector = new GameObject("ToolSelector");
        player.Joy = Child("Joystick", null, new Vector3(100f, 100f, 0f)).transform;
        player.SelectedImage = new GameObject("SelectedImage").AddComponent<Image>();
        player.grassToggle = new GameObject("GrassToggle").AddComponent<Toggle>();
        player.grassToggle.isOn = true;
        player.BuildingButton = new GameObject("BuildingButton");
        player.Cover = new GameObject("Cover");

        player.woodFab = Block("Wood", 1);
        player.cementFab = Block("Cement", 2);
        player.brickFab = Block("Brick", 3);
        player.guyFab = new GameObject("Guy");
        player.guyFab.AddComponent<blockGuy>();
        player.guyFab.AddComponent<Animator>();
        Box("Body", "Guy", player.guyFab.transform, new Vector3(0f, 1.5f, 0f), new Vector3(1f, 2f, 1f)).AddComponent<Rigidbody>();
        // Only guyFab leaves the roots, and Body goes with it as its child, so Body's
        // non-kinematic Rigidbody is not simulated until the prefab is instantiated.
        Engine.MakePrefab(player.guyFab);

        // Every public Sprite or AudioClip field gets an empty asset named after the field, so
        // none is null and a clip played through PlayClipAtPoint prints its field's name.
        foreach (FieldInfo field in typeof(playerCtrl).GetFields().Where(f => f.FieldType == typeof(Sprite) || f.FieldType == typeof(AudioClip)))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            asset.name = field.Name;
            field.SetValue(player, asset);
        }
    }

    static GameObject Child(string name, Transform parent, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // The parent is set first because the parent setter keeps the world position by rewriting
        // localPosition, so the local values must be set after it.
        child.transform.parent = parent;
        child.transform.localPosition = localPosition;
        child.transform.localRotation = Quaternion.identity;
        return child;
    }

    static GameObject Box(string name, string tag, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        GameObject box = Child(name, parent, localPosition);
        box.tag = tag;
        // Raycast and OverlapSphere see these objects only with bit 1 << 8 = 256 in their mask;
        // Boomer resets its objects to layer 0.
        box.layer = 8;
        box.transform.localScale = localScale;
        box.AddComponent<Collider>();
        return box;
    }

    static GameObject Block(string name, int blockType)
    {
        GameObject block = Box(name, "Block", null, Vector3.zero, new Vector3(4f, 4f, 4f));
        block.AddComponent<Rigidbody>().isKinematic = true;
        block.AddComponent<myInfo>().blockType = blockType;
        block.AddComponent<collSounds>().collSound = Clip(name + "Hit");
        Engine.MakePrefab(block);
        return block;
    }

    static Rigidbody Boomer(string name, Transform parent, Vector3 localPosition, Vector3 localScale, bool rocket)
    {
        GameObject boomer = Box(name, "Untagged", parent, localPosition, localScale);
        boomer.layer = 0;
        Rigidbody body = boomer.AddComponent<Rigidbody>();
        // Kinematic, so Simulate leaves it riding on its parent instead of falling.
        body.isKinematic = true;
        collisionBoom boom = boomer.AddComponent<collisionBoom>();
        boom.PC = player;
        boom.Rocket = rocket;
        boom.Booooom = Clip("Booooom");
        Child("Smoke", boomer.transform, Vector3.zero).AddComponent<ParticleSystem>();
        return body;
    }

    static AudioClip Clip(string name)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        return clip;
    }
}
