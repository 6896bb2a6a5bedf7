/*
 * Tests the achievement scripts through the stub engine. Each test builds achievements with the
 * GameTest helpers, adds a manager, and runs one frame so Start runs. It then sends events or key
 * presses, runs for a while, and checks the results. Results are read from the manager's data,
 * from Saved(), from the OnAchievementUnlock event, and from the text and sprites of the banner
 * and list objects. Key presses last one frame, so each PressKey is followed by a RunFrame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using Xunit;
using TYPE = TAchievement.ACHIVEMENT_TYPE;
using CONDITION = TAchievement.CONDITION;

public class AchievementTests : GameTest
{
    [Fact]
    public void Manager_UnlocksSavesAndCountsAgainAfterReset()
    {
        // Two achievements listen to the same JUMP event with EQ_GREATER targets of 2 and 9. One
        // count can unlock the first and leave the second locked.
        TAchievementsManager o_manager = AddManager(Data(Ach("jump2", "JUMP", TYPE.TINT, CONDITION.EQ_GREATER, 2), Ach("jump9", "JUMP", TYPE.TINT, CONDITION.EQ_GREATER, 9)));
        List<string> list_unlocked = new List<string>();
        o_manager.OnAchievementUnlock += o => list_unlocked.Add(o.s_key_name);
        Engine.RunFrame(1 / 30f);
        // After only the Start frame, the save key is already in PlayerPrefs.
        Assert.True(PlayerPrefs.HasKey("TAchivementsSaveData"));

        TAchDispacher_Int.RegisterEvent_Increment("JUMP");
        TAchDispacher_Int.RegisterEvent_Increment("JUMP");
        RunFor(0.3f);
        // After two increments, jump2 reaches 2 ≥ 2 and unlocks, while jump9 stays locked at 2.
        Assert.Equal(new[] { "jump2" }, list_unlocked);
        Assert.True(Saved().GetByKey("jump2").b_unlocked);
        Assert.Equal(2, Saved().GetByKey("jump9").i_current);

        o_manager.data.GetByKey("jump9").i_current = 5;
        Engine.PressKey(KeyCode.S);
        Engine.RunFrame(1 / 30f);
        // The in-memory count of 5 reaches the saved copy only after the S key frame.
        Assert.Equal(5, Saved().GetByKey("jump9").i_current);

        Engine.PressKey(KeyCode.F);
        Engine.RunFrame(1 / 30f);
        // After F, jump2 is locked again. One more increment gives jump9 a count of 1, not 6, so
        // its progress was cleared too.
        Assert.False(Saved().GetByKey("jump2").b_unlocked);
        TAchDispacher_Int.RegisterEvent_Increment("JUMP");
        RunFor(0.3f);
        Assert.Equal(1, Saved().GetByKey("jump9").i_current);
        Assert.Equal(new[] { "JUMP2", "JUMP9" }, Array.ConvertAll(AchsData.GetAchsList(), o => o.Title));
    }

    [Fact]
    public void Check_MeetsEachCondition()
    {
        // Each achievement gets both int and float targets of 3, with the current value v in both
        // fields, so the same six cases test TINT and TFLOAT.
        Func<TYPE, CONDITION, float, bool> check = (t, c, v) => new TAchievement { ach_type = t, condition_type = c, i_target = 3, f_target = 3, i_current = (int)v, f_current = v }.Check();
        foreach (TYPE o_type in new[] { TYPE.TINT, TYPE.TFLOAT })
        {
            Assert.True(check(o_type, CONDITION.EQUALS, 3));
            Assert.False(check(o_type, CONDITION.EQUALS, 4));
            Assert.True(check(o_type, CONDITION.EQ_GREATER, 4));
            Assert.False(check(o_type, CONDITION.EQ_GREATER, 2));
            Assert.True(check(o_type, CONDITION.EQ_LESSER, 2));
            Assert.False(check(o_type, CONDITION.EQ_LESSER, 4));
        }
        Assert.True(new TAchievement { ach_type = TYPE.TBOOL, b_target = true, b_current = true }.Check());
        // b_current is left at its default of false, so it does not meet a target of true.
        Assert.False(new TAchievement { ach_type = TYPE.TBOOL, b_target = true }.Check());
    }

    [Fact]
    public void Dispatchers_ChangeLockedAchievementsOfTheirEvent()
    {
        AddManager(Data(Ach("int", "E", TYPE.TINT, CONDITION.EQ_GREATER, 100), Ach("done", "E", TYPE.TINT, CONDITION.EQ_GREATER, 0),
            Ach("float", "EF", TYPE.TFLOAT, CONDITION.EQ_GREATER, 100), Ach("bool", "EB", TYPE.TBOOL, CONDITION.EQUALS, 0)));
        Engine.RunFrame(1 / 30f);
        TAchDispacher_Int.RegisterEvent_SetCurrent("E", 5);
        TAchDispacher_Int.RegisterEvent_AddToCurrent("E", 3);
        TAchDispacher_Int.RegisterEvent_Increment("E");
        TAchDispacher_Int.RegisterEvent_Decrement("E");
        TAchDispacher_Int.RegisterEvent_Decrement("E");
        TAchDispacher_Int.RegisterEvent_Increment("NONE");
        TAchDispacher_Float.RegisterEvent_SetCurrent("NONE", 1);
        TAchDispacher_Bool.RegisterEvent_Set("NONE", true);
        RunFor(0.3f);
        // Traced: set to 5, add 3 gives 8, increment gives 9, and two decrements give 7. Events
        // for NONE must not change it.
        Assert.Equal(7, Saved().GetByKey("int").i_current);
        // "done" already meets its target of 0 from the start. The test expects the events to
        // leave its count at 0.
        Assert.Equal(0, Saved().GetByKey("done").i_current);

        TAchDispacher_Float.RegisterEvent_SetCurrent("EF", 1.5f);
        RunFor(0.3f);
        Assert.Equal(1.5f, Saved().GetByKey("float").f_current);
        TAchDispacher_Float.RegisterEvent_AddToCurrent("EF", 1);
        RunFor(0.3f);
        // Traced: set to 1.5, then add 1, gives 2.5.
        Assert.Equal(2.5f, Saved().GetByKey("float").f_current);

        TAchDispacher_Bool.RegisterEvent_Set("EB", true);
        RunFor(0.3f);
        Assert.True(Saved().GetByKey("bool").b_unlocked);
    }

    [Fact]
    public void Progress_FirstRunResetsThenReloadKeepsItButResetOnLoad()
    {
        TAchievement o_kept = Ach("kept", "E", TYPE.TINT, CONDITION.EQ_GREATER, 100);
        TAchievement o_fresh = Ach("fresh", "E", TYPE.TINT, CONDITION.EQ_GREATER, 100);
        o_kept.i_current = 7;
        o_fresh.b_reset_on_load = true;
        AddManager(Data(o_kept, o_fresh));
        Engine.RunFrame(1 / 30f);
        // The data comes in with i_current = 7, but the first run with no save stores 0.
        Assert.Equal(0, Saved().GetByKey("kept").i_current);

        TAchDispacher_Int.RegisterEvent_AddToCurrent("E", 2);
        RunFor(0.3f);
        // The scene name is unregistered, so this only destroys every object, like a new scene.
        // The new manager is given "kept" alone.
        Application.LoadLevel("achievements");
        TAchievementsManager o_manager = AddManager(Data(Ach("kept", "E", TYPE.TINT, CONDITION.EQ_GREATER, 100)));
        Engine.RunFrame(1 / 30f);
        Assert.Equal(2, o_manager.data.GetByKey("kept").i_current);
        // Both counts received +2. "kept" keeps its 2 from the save, while "fresh", with
        // b_reset_on_load, goes back to 0, and it is still found although the new data left it
        // out.
        Assert.Equal(0, o_manager.data.GetByKey("fresh").i_current);
    }

    [Fact]
    public void Banner_ShowsQueuedUnlocksOneAtATime()
    {
        AddManager(Data(Ach("a", "JUMP", TYPE.TINT, CONDITION.EQ_GREATER, 1), Ach("b", "JUMP", TYPE.TINT, CONDITION.EQ_GREATER, 1)));
        TAchievementEffect o_effect = new GameObject("effect").AddComponent<TAchievementEffect>();
        o_effect.go_effect_container = new GameObject("banner");
        o_effect.text_title = AddChild(o_effect.go_effect_container, "title").AddComponent<tk2dTextMesh>();
        o_effect.y_movement = 2;
        o_effect.time_showing = 1;
        Engine.RunFrame(1 / 30f);

        Engine.PressKey(KeyCode.A);
        RunFor(1.2f);
        Assert.Equal("A", o_effect.text_title.text);
        // After 1.2 s the first banner shows "A" and has moved down by y_movement = 2.
        Assert.Equal(-2f, o_effect.go_effect_container.transform.position.y);
        RunFor(1.5f);
        Assert.Equal("B", o_effect.text_title.text);
        RunFor(2.5f);
        // The second banner follows after the first has shown for time_showing = 1 s. After the
        // last one the container is back at y = 0.
        Assert.Equal(0f, o_effect.go_effect_container.transform.position.y);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void List_MakesARowPerAchievementWhenTheManagerIsReady(bool _list_first)
    {
        TAchievement o_bool = Ach("b", "E", TYPE.TBOOL, CONDITION.EQUALS, 0);
        o_bool.b_unlocked = true;
        TAchievement o_int = Ach("a", "E", TYPE.TINT, CONDITION.EQ_GREATER, 3);
        o_int.i_current = 1;
        o_int.s_description = "Three";
        _achievements_data o_data = Data(o_int, o_bool);
        o_data.SaveASXML();
        if (!_list_first)
        {
            AddManager(o_data);
            Engine.RunFrame(1 / 30f);
        }

        GameObject go_content = new GameObject("content");
        TAchievementListItem o_template = AddChild(go_content, "row").AddComponent<TAchievementListItem>();
        o_template.text_title = AddChild(o_template.gameObject, "title").AddComponent<tk2dTextMesh>();
        o_template.text_description = AddChild(o_template.gameObject, "description").AddComponent<tk2dTextMesh>();
        o_template.text_progress = AddChild(o_template.gameObject, "progress").AddComponent<tk2dTextMesh>();
        o_template.sp_checked = AddChild(o_template.gameObject, "checked").AddComponent<tk2dSprite>();
        TAchievementsList o_list = new GameObject("list").AddComponent<TAchievementsList>();
        o_list.prefab_item = o_template;
        o_list.scroll_area = new GameObject("scroll").AddComponent<tk2dUIScrollableArea>();
        o_list.scroll_area.contentContainer = go_content;
        if (_list_first)
        {
            AddManager(o_data);
        }
        Engine.RunFrame(1 / 30f);

        // The stub's GetComponentsInChildren skips inactive objects. The hidden template is not
        // counted, so the two rows found are the copies made for the two achievements.
        TAchievementListItem[] o_rows = go_content.transform.GetComponentsInChildren<TAchievementListItem>();
        Assert.Equal(2, o_rows.Length);
        Assert.False(o_template.gameObject.activeSelf);
        Assert.Equal(-0.28f, o_rows[1].transform.localPosition.y, 4);
        // The rows are 0.28 apart in y, so the measured height from the top row to the lowest is
        // 0.28.
        Assert.Equal(0.28f, o_list.scroll_area.ContentLength, 4);
        // The locked int achievement shows bubble_red and "current/target" progress. The unlocked
        // bool one shows bubble_green, and its progress text stays null.
        Assert.Equal(new[] { "A", "Three", "bubble_red", "1/3" }, new[] { o_rows[0].text_title.text, o_rows[0].text_description.text, o_rows[0].sp_checked.spriteName, o_rows[0].text_progress.text });
        Assert.Equal(new[] { "B", "bubble_green", null }, new[] { o_rows[1].text_title.text, o_rows[1].sp_checked.spriteName, o_rows[1].text_progress.text });
    }

    [Fact]
    public void Data_KeepsEveryFieldAndRefusesAKeyTwice()
    {
        TAchievement o_full = new TAchievement();
        List<FieldInfo> list_saved = new List<FieldInfo>();
        foreach (FieldInfo o_field in typeof(TAchievement).GetFields())
        {
            if (o_field.IsDefined(typeof(XmlAttributeAttribute), false))
            {
                Type t = o_field.FieldType;
                // Every XmlAttribute field gets a non-default value: a string gets its own field
                // name, a bool true, an enum the value 2, and a number 2. So the key is
                // "s_key_name".
                o_field.SetValue(o_full, (t == typeof(string)) ? o_field.Name : (t == typeof(bool)) ? true : t.IsEnum ? Enum.ToObject(t, 2) : Convert.ChangeType(2, t));
                list_saved.Add(o_field);
            }
        }
        _achievements_data o_data = Data();
        Assert.True(o_data.AddAchievement(o_full));
        // A second achievement with the same key is refused.
        Assert.False(o_data.AddAchievement(new TAchievement { s_key_name = o_full.s_key_name }));
        Assert.True(o_data.HasKey("s_key_name"));
        Assert.False(o_data.HasKey("other"));

        TAchievement o_copy = new TAchievement();
        o_copy.CopyFrom(o_full);
        // The saved copy and the CopyFrom copy must each hold every XmlAttribute field.
        list_saved.ForEach(o_field => Assert.Equal(o_field.GetValue(o_full), o_field.GetValue(Saved().GetByKey("s_key_name"))));
        list_saved.ForEach(o_field => Assert.Equal(o_field.GetValue(o_full), o_field.GetValue(o_copy)));

        o_data.ResetAll();
        // After ResetAll the saved entry is locked again, and i_current still reads 2, the value
        // every numeric field was given.
        Assert.Equal(2, Saved().list_achievements[0].i_current);
        Assert.False(Saved().list_achievements[0].b_unlocked);
        o_data.DeleteAch(o_data.GetByKey("s_key_name"));
        Assert.Empty(Saved().list_achievements);
        o_data.AddAchievement(o_copy);
        o_data.DeleteAll();
        Assert.Empty(o_data.list_achievements);
        // DeleteAll empties both the data and the saved copy.
        Assert.Empty(Saved().list_achievements);
    }
}
