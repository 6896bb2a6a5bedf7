/*
 * Scenario tests for the menu screens, scene loading, the level grid and the combo banner. Each
 * test loads a scene or builds components by hand, advances time in frames, and checks positions,
 * scene names and PlayerPrefs values. A scene is loaded either at once or through
 * "level_loader_screen", with the target kept under the "tlevel_loader_level_to_load" key. So many
 * tests check that key rather than the loaded scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void TitleScreen_PlaysIntroRocksParrotAndPlays()
    {
        Application.LoadLevel("title_screen");
        TitleScreen o_title = Program.o_title;

        // The intro is checked at 0.7 s, 1.6 s and 2.4 s after loading. First the title is at y -5
        // with the chest still at 0, then the play button is turned to 70 degrees and the chest is
        // up at 5, then the parrot is in place at (5, -6.8).
        RunFor(0.7f);
        Assert.Equal(-5f, o_title.go_title.transform.position.y);
        Assert.Equal(0f, o_title.go_chest.transform.position.y);

        RunFor(0.9f);
        Assert.Equal(70f, o_title.go_play_button.transform.eulerAngles.z);
        Assert.Equal(5f, o_title.go_chest.transform.position.y);

        RunFor(0.8f);
        Assert.Equal(5f, o_title.go_parrot.transform.position.x);
        Assert.Equal(-6.8f, o_title.go_parrot.transform.position.y);
        // Sixty frames cover two seconds of the parrot's rocking, which must reach both -30 and 0
        // degrees exactly and never leave that range.
        List<float> list_angles = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Engine.RunFrame(1 / 30f);
            list_angles.Add(o_title.go_parrot.transform.eulerAngles.z);
        }
        Assert.Contains(-30f, list_angles);
        Assert.Contains(0f, list_angles);
        Assert.All(list_angles, f => Assert.InRange(f, -30f, 0f));

        o_title.Cheat_unlockAll();
        Assert.Equal(100, PlayerPrefs.GetInt("max_level_won"));
        o_title.Cheat_LockAll();
        Assert.Equal(1, PlayerPrefs.GetInt("max_level_won"));

        o_title.Play();
        Assert.Equal("level_loader_screen", Application.loadedLevelName);
        Assert.Equal("select_world_screen", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    [Fact]
    public void SceneLoading_AtOnceThroughLoaderAndByButton()
    {
        TLevelLoader.LoadLevel("Level_01");
        Assert.Equal("Level_01", Application.loadedLevelName);

        TLevelLoader.LoadLevel("Level_02", true);
        // The loader screen is showing at 0.9 s (27 frames), and Level_02 has replaced it by 1.1 s
        // (33 frames).
        RunFor(0.9f);
        Assert.Equal("level_loader_screen", Application.loadedLevelName);
        RunFor(0.2f);
        Assert.Equal("Level_02", Application.loadedLevelName);

        TLoadLevel_BTN o_button = new GameObject("button").AddComponent<TLoadLevel_BTN>();
        o_button.levelName = "Level_03";
        o_button.OnClick();
        Assert.Equal("Level_03", Application.loadedLevelName);

        // With reloadThisScene set, levelName is expected to be ignored: the stored target is the
        // current scene, Level_03, not Level_04.
        o_button.levelName = "Level_04";
        o_button.reloadThisScene = true;
        o_button.useLoadingScreen = true;
        o_button.OnClick();
        Assert.Equal("level_loader_screen", Application.loadedLevelName);
        Assert.Equal("Level_03", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    [Fact]
    public void WorldSelect_StartsOnLastWorldAndGoesToItsLevels()
    {
        // Starting on world 2 with 50 levels won, the logo is expected at x 3. The buttons at
        // index 1 and 2 are unlocked while index 3 stays locked.
        PlayerPrefs.SetInt("selected_world", 2);
        PlayerPrefs.SetInt("max_level_won", 50);
        Application.LoadLevel("select_world_screen");
        Engine.RunFrame(1 / 30f);
        Transform o_logo = SelectWorld_Screen.Instance.go_pirate_logo.transform;
        Assert.Equal(3f, o_logo.position.x);
        Assert.Equal(-1f, o_logo.position.z);
        Assert.False(Program.o_world_buttons[1].transform.Find("lock").gameObject.activeSelf);
        Assert.False(Program.o_world_buttons[2].transform.Find("lock").gameObject.activeSelf);
        Assert.True(Program.o_world_buttons[3].transform.Find("lock").gameObject.activeSelf);

        Program.o_world_buttons[0].OnClick();
        RunFor(0.7f);
        Assert.Equal(3f, o_logo.position.x);

        // The button at index 2 stands for world 3. After 0.7 s the logo has moved to (6, 2) and
        // the choice is saved and set on the Levels singleton, but the scene has not changed. 0.5
        // s later the loader is heading to the level select scene.
        Program.o_world_buttons[2].OnClick();
        RunFor(0.7f);
        Assert.Equal(6f, o_logo.position.x);
        Assert.Equal(2f, o_logo.position.y);
        Assert.Equal(3, PlayerPrefs.GetInt("selected_world"));
        Assert.Equal(3, Singleton<Levels>.Instance.i_world);
        Assert.Equal("select_world_screen", Application.loadedLevelName);

        RunFor(0.5f);
        Assert.Equal("level_loader_screen", Application.loadedLevelName);
        Assert.Equal("SelectLevel_Scene", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    [Fact]
    public void WorldSelect_KeysChangeProgressAndBackGoesToTitle()
    {
        Application.LoadLevel("select_world_screen");
        // Each key press is followed by a frame. Two F9 presses give 3, F8 then takes one off, and
        // F10 sets progress back to 1.
        Engine.PressKey(KeyCode.F9);
        Engine.RunFrame(1 / 30f);
        Engine.PressKey(KeyCode.F9);
        Engine.RunFrame(1 / 30f);
        Assert.Equal(3, PlayerPrefs.GetInt("max_level_won"));
        Engine.PressKey(KeyCode.F8);
        Engine.RunFrame(1 / 30f);
        Assert.Equal(2, PlayerPrefs.GetInt("max_level_won"));
        Engine.PressKey(KeyCode.F10);
        Engine.RunFrame(1 / 30f);
        Assert.Equal(1, PlayerPrefs.GetInt("max_level_won"));

        SelectWorld_Screen.Instance.BackMenu();
        Assert.Equal("title_screen", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    [Fact]
    public void LevelSelect_OpensByProgressAndStartsTheLevel()
    {
        StringWriter o_log = new StringWriter();
        Console.SetOut(o_log);
        // In world 2 with 30 levels won, the item at index 2 reads "3" and is open, while the item
        // at index 6 is blocked.
        PlayerPrefs.SetInt("selected_world", 2);
        PlayerPrefs.SetInt("max_level_won", 30);
        Application.LoadLevel("SelectLevel_Scene");
        Engine.RunFrame(1 / 30f);
        tk2dUIItem o_level_3 = Program.o_level_items[2];
        Assert.Equal("3", o_level_3.transform.Find("text_number").GetComponent<tk2dTextMesh>().text);
        Assert.False(o_level_3.transform.Find("sp_block").gameObject.activeSelf);
        Assert.True(Program.o_level_items[6].transform.Find("sp_block").gameObject.activeSelf);

        o_level_3.Click();
        Assert.Equal(3, PlayerPrefs.GetInt("selected_level"));
        Assert.Equal("MainPlayScene", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
        Assert.Contains("LevelStart 3", o_log.ToString());
    }

    [Fact]
    public void LockedWorldAndLockedLevel_IgnoreClicks()
    {
        Application.LoadLevel("select_world_screen");
        // With no progress set here, the button at index 1 is locked. 1.5 s after the click, the
        // scene is unchanged and the logo is still at x 0.
        RunFor(0.7f);
        Program.o_world_buttons[1].OnClick();
        RunFor(1.5f);
        Assert.Equal("select_world_screen", Application.loadedLevelName);
        Assert.Equal(0f, SelectWorld_Screen.Instance.go_pirate_logo.transform.position.x);

        Application.LoadLevel("SelectLevel_Scene");
        Engine.RunFrame(1 / 30f);
        // Clicking a blocked level must neither load a scene nor save selected_level.
        Program.o_level_items[2].Click();
        Assert.Equal("SelectLevel_Scene", Application.loadedLevelName);
        Assert.False(PlayerPrefs.HasKey("selected_level"));
    }

    [Fact]
    public void LevelGrid_MakesEveryLevelInPagesWithStars()
    {
        // Saved stars are read per scene name. Level_02 shows two full stars and one empty, while
        // Level_01, with nothing saved, shows empty stars.
        PlayerPrefs.SetInt("stars_Level_02", 2);
        GameObject go_content = new GameObject("content");
        TLevelFromList o_template = AddChild(go_content, "level").AddComponent<TLevelFromList>();
        o_template.text_title = AddChild(o_template.gameObject, "title").AddComponent<tk2dTextMesh>();
        o_template.stars = new tk2dSprite[3];
        for (int i = 0; i < 3; i++)
        {
            o_template.stars[i] = AddChild(o_template.gameObject, "star").AddComponent<tk2dSprite>();
        }
        TLevelsList o_list = new GameObject("levels").AddComponent<TLevelsList>();
        o_list.levelContainerPrefab = o_template;
        o_list.scrollArea = new GameObject("scroll").AddComponent<tk2dUIScrollableArea>();
        o_list.scrollArea.contentContainer = go_content;
        // Thirty levels at five per row with offsets (2, 1): index 6 sits in row 1, column 1 at
        // (2, -1). Index 25 is expected at y -10, and the scroll content is 10 long.
        o_list.levelsQuantity = 30;
        o_list.elementPerRow = 5;
        o_list.elementOffsets = new Vector3(2, 1, 0);
        Engine.RunFrame(1 / 30f);

        TLevelFromList[] o_levels = go_content.transform.GetComponentsInChildren<TLevelFromList>();
        Assert.Equal(30, o_levels.Length);
        Assert.Equal(10f, o_list.scrollArea.ContentLength);
        // Titles show a two-digit number after a space ("Level 02"), while the scene name uses an
        // underscore.
        Assert.Equal("Level 02", o_levels[1].text_title.text);
        Assert.Equal(new[] { "list_star_full", "list_star_full", "list_star_empty" }, Array.ConvertAll(o_levels[1].stars, o => o.spriteName));
        Assert.Equal("list_star_empty", o_levels[0].stars[0].spriteName);
        Assert.Equal(2f, o_levels[6].transform.localPosition.x);
        Assert.Equal(-1f, o_levels[6].transform.localPosition.y);
        Assert.Equal(-10f, o_levels[25].transform.localPosition.y);

        o_levels[1].OnClick();
        Assert.Equal("Level_02", Application.loadedLevelName);
        // With loadWithLoader set, a click goes through the loader instead, with Level_03 as its
        // target.
        o_levels[2].loadWithLoader = true;
        o_levels[2].OnClick();
        Assert.Equal("Level_03", PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    [Fact]
    public void ComboBanner_ShowsFiveOrMoreOnceAtATime()
    {
        UIEffects o_effects = new GameObject("effects").AddComponent<UIEffects>();
        o_effects.text_combo = new GameObject("combo").AddComponent<tk2dTextMesh>();
        // Combos under 5 show nothing, so the text is never set.
        o_effects.ShowCombo(4);
        Assert.Null(o_effects.text_combo.text);

        o_effects.ShowCombo(5);
        Assert.Equal("Combo x5!!", o_effects.text_combo.text);
        // The banner is expected at x 400 while showing, and a combo of 7 arriving then is
        // ignored. Only after the banner is back at x 0, by 2.6 s, can a new combo show.
        RunFor(0.8f);
        Assert.Equal(400f, o_effects.text_combo.transform.position.x);
        o_effects.ShowCombo(7);
        Assert.Equal("Combo x5!!", o_effects.text_combo.text);
        RunFor(0.7f);
        Assert.Equal(400f, o_effects.text_combo.transform.position.x);
        RunFor(1.1f);
        Assert.Equal(0f, o_effects.text_combo.transform.position.x);
        o_effects.ShowCombo(6);
        Assert.Equal("Combo x6!!", o_effects.text_combo.text);
    }
}
