/*
 * Base class for the xUnit test classes. Its constructor rebuilds engine state before every test.
 * Its static helpers advance time in fixed 1/30-second frames, build achievement data and a
 * manager for it, and reload saved progress. Parallelization is off for the whole assembly because
 * every test works on the same static Engine and PlayerPrefs state.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the engine stand-in, with the start's scenes registered.
/// </summary>
public class GameTest
{
    public GameTest()
    {
        Engine.Reset();
        Program.AddScenes();
    }

    /// <summary>
    /// Steps whole 1/30-second frames until the time is covered. The 0.001 margin absorbs float
    /// drift, so RunFor(0.7f) runs 21 frames rather than a 22nd. Zero or negative time runs no
    /// frames.
    /// </summary>
    protected static void RunFor(float _seconds)
    {
        for (float f = 0; f < _seconds - 0.001f; f += 1 / 30f)
        {
            Engine.RunFrame(1 / 30f);
        }
    }

    protected static GameObject AddChild(GameObject _parent, string _name)
    {
        return Program.AddChild(_parent, _name);
    }

    protected static TAchievement Ach(string _key, string _event, TAchievement.ACHIVEMENT_TYPE _type, TAchievement.CONDITION _condition, int _target)
    {
        // The int, float and bool targets all come from _target, so one helper fits any
        // achievement type.
        return new TAchievement { s_key_name = _key, s_title = _key.ToUpper(), s_event_name = _event, ach_type = _type, condition_type = _condition, i_target = _target, f_target = _target, b_target = true };
    }

    protected static _achievements_data Data(params TAchievement[] _achs)
    {
        _achievements_data o_data = new _achievements_data();
        o_data.list_achievements = new List<TAchievement>(_achs);
        return o_data;
    }

    protected static TAchievementsManager AddManager(_achievements_data _data)
    {
        TAchievementsManager o_manager = new GameObject("achievements").AddComponent<TAchievementsManager>();
        o_manager.data = _data;
        return o_manager;
    }

    /// <summary>
    /// The progress saved in PlayerPrefs, read as a new run would.
    /// </summary>
    protected static _achievements_data Saved()
    {
        _achievements_data o_data = new _achievements_data();
        o_data.LoadFromXML();
        return o_data;
    }
}
