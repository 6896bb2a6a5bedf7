/*
 * Runs the game headless through a scripted player, from the title to a chosen world and level. It
 * registers a builder for each scene name in Engine.scenes, loads the title, then steps frames of
 * 1/30 s and calls PlayerActs after each one. Each builder creates the objects that scene's
 * scripts need and keeps them in static fields, which PlayerActs later clicks. Loading a scene
 * resets i_frames_in_scene, so each scripted click fires on a set frame after its scene loads.
 * EnterPlay sets b_ended, which stops the loop.
 */
using UnityEngine;
using System;

/// <summary>
/// The start: plays the engine's part for the scenes the game loads by name, and a player who goes
/// from the title to the given world and level. Arguments: [world] [level] [max_level_won].
/// </summary>
public class Program
{
    /// <summary>
    /// At 1/30 s a frame, 900 frames are 30 seconds of game time.
    /// </summary>
    const int MAX_FRAMES = 900;

    static int i_world = 1;
    static int i_level = 1;
    static int i_frames_in_scene;
    static bool b_ended;

    public static TitleScreen o_title;
    public static WorldButton[] o_world_buttons;
    public static tk2dUIItem[] o_level_items;

    public static void Main(string[] _args)
    {
        if (_args.Length > 0)
        {
            // The world and level are 1-based and default to 1. PlayerActs subtracts 1, so world 4
            // clicks o_world_buttons[3]. A world outside 1..4 or a level outside 1..25 throws
            // IndexOutOfRangeException when the click comes, and a non-numeric argument makes
            // int.Parse throw at once.
            i_world = int.Parse(_args[0]);
        }

        if (_args.Length > 1)
        {
            i_level = int.Parse(_args[1]);
        }

        if (_args.Length > 2)
        {
            PlayerPrefs.SetInt("max_level_won", int.Parse(_args[2]));
        }

        AddScenes();
        // LoadLevel runs the registered builder at once, so AddScenes has to run first. With an
        // unregistered name the scene stays empty.
        Application.LoadLevel("title_screen");

        for (int i = 0; i < MAX_FRAMES && !b_ended; i++)
        {
            Engine.RunFrame(1 / 30f);
            // The count goes up after the frame. The title, loaded before the loop, reads 1 on the
            // first check, so its Play comes after 75 frames, or 2.5 s.
            i_frames_in_scene++;
            PlayerActs();
        }

        // b_ended is set only in EnterPlay, so this message means MainPlayScene was never reached.
        if (!b_ended)
        {
            Console.WriteLine("Stopped after " + MAX_FRAMES + " frames in scene " + Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Registers what builds each scene that the game loads by name.
    /// </summary>
    public static void AddScenes()
    {
        AddScene("title_screen", BuildTitle);
        AddScene("level_loader_screen", BuildLoader);
        AddScene("select_world_screen", BuildSelectWorld);
        AddScene("SelectLevel_Scene", BuildSelectLevel);
        AddScene("MainPlayScene", EnterPlay);
    }

    static void AddScene(string _name, Action _build)
    {
        // The wrapper runs on every load of the name: it logs, resets the frame count to 0, and
        // only then builds.
        Engine.scenes[_name] = () =>
        {
            Console.WriteLine("== Scene " + _name);
            i_frames_in_scene = 0;
            _build();
        };
    }

    /// <summary>
    /// Plays once the title's intro has played, clicks the world once the logo's scale-in ends, and
    /// clicks the level once the buttons have started.
    /// </summary>
    static void PlayerActs()
    {
        // The checks test for equality, so each click happens once per load of its scene, on
        // exactly that frame. 20 frames is about 0.67 s and 2 frames about 0.07 s.
        if (Application.loadedLevelName == "title_screen" && i_frames_in_scene == 75)
        {
            o_title.Play();
        }
        else if (Application.loadedLevelName == "select_world_screen" && i_frames_in_scene == 20)
        {
            o_world_buttons[i_world - 1].OnClick();
        }
        else if (Application.loadedLevelName == "SelectLevel_Scene" && i_frames_in_scene == 2)
        {
            o_level_items[i_level - 1].Click();
        }
    }

    public static GameObject AddChild(GameObject _parent, string _name)
    {
        GameObject go_child = new GameObject(_name);
        // The parent setter keeps the world position, and a new object sits at the origin, so the
        // child starts at the parent's position.
        go_child.transform.parent = _parent.transform;
        return go_child;
    }

    static void BuildTitle()
    {
        o_title = new GameObject("title_screen").AddComponent<TitleScreen>();
        o_title.go_title = new GameObject("title");
        o_title.go_chest = new GameObject("chest");
        o_title.go_play_button = new GameObject("play_button");
        o_title.go_parrot = new GameObject("parrot");
    }

    static void BuildLoader()
    {
        new GameObject("loader").AddComponent<TLevelLoader>().simulated_delay = 1;
    }

    static void BuildSelectWorld()
    {
        o_world_buttons = new WorldButton[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject go_button = new GameObject("world_" + (i + 1));
            // The buttons are spaced 3 apart in x and 1 in y. For example, world_3 is at (6, 2,
            // 0).
            go_button.transform.position = new Vector3(i * 3, i, 0);
            AddChild(go_button, "lock");
            o_world_buttons[i] = go_button.AddComponent<WorldButton>();
        }

        SelectWorld_Screen o_screen = new GameObject("select_world_screen").AddComponent<SelectWorld_Screen>();
        o_screen.go_pirate_logo = new GameObject("pirate_logo");
        o_screen.go_pirate_logo.transform.position = new Vector3(0, 0, -1);
        o_screen.go_pirate_logo.transform.localScale = new Vector3(0, 0, 1);
        o_screen.world_buttons = o_world_buttons;
    }

    static void BuildSelectLevel()
    {
        // There are 25 level items, named "1" to "25". Each has a text_number child with a
        // tk2dTextMesh and an sp_block child.
        o_level_items = new tk2dUIItem[25];
        for (int i = 0; i < 25; i++)
        {
            GameObject go_button = new GameObject((i + 1).ToString());
            AddChild(go_button, "text_number").AddComponent<tk2dTextMesh>();
            AddChild(go_button, "sp_block");
            go_button.AddComponent<Select_Lvl_Btn>();
            o_level_items[i] = go_button.AddComponent<tk2dUIItem>();
        }
    }

    static void EnterPlay()
    {
        // The world is read from the Singleton, which outlives scene loads, and the level from
        // PlayerPrefs.
        Console.WriteLine("Playing world " + Singleton<Levels>.Instance.i_world + ", level " + PlayerPrefs.GetInt("selected_level"));
        b_ended = true;
    }
}
