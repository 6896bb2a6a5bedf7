/*
 * Each method looks up the achievements registered under an event name and, for every one not yet
 * unlocked, sets, adds to, increments or decrements i_current and sets b_data_changed. Nothing is
 * checked here; unlocking and saving happen on the manager's next CheckAll. The index is built in
 * the manager's Initialize, so a call before then finds d_achievements_by_event_name null and
 * throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class TAchDispacher_Int
{
	public TAchDispacher_Int ()
	{
	}

    public static void RegisterEvent_SetCurrent(string EVENT_NAME, int _val)
    {
        // An event name with no registered achievement returns without effect.
        if (!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME))
        {

            return;
        }

        List<TAchievement> list_to_affect = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];

        foreach (TAchievement o_ach in list_to_affect)
        {
            if (o_ach.b_unlocked)
            {
                continue;
            }

            o_ach.i_current = _val;

            o_ach.b_data_changed = true;
        }
    }

    public static void RegisterEvent_AddToCurrent(string EVENT_NAME, int _val)
    {
        if (!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME))
        {

            return;
        }

        List<TAchievement> list_to_affect = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];

        foreach (TAchievement o_ach in list_to_affect)
        {
            if(o_ach.b_unlocked)
            {
                continue;
            }

            // Example: i_current 3 with _val 4 gives 7; against an EQ_GREATER target of 7, the
            // next CheckAll unlocks it.
            o_ach.i_current += _val;

            o_ach.b_data_changed = true;
        }
    }

    public static void RegisterEvent_Increment(string EVENT_NAME)
    {
        if (!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME))
        {

            return;
        }

        List<TAchievement> list_to_affect = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];

        foreach (TAchievement o_ach in list_to_affect)
        {
            if (o_ach.b_unlocked)
            {
                continue;
            }

            o_ach.i_current += 1;

            o_ach.b_data_changed = true;
        }
    }

    public static void RegisterEvent_Decrement(string EVENT_NAME)
    {
        if (!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME))
        {

            return;
        }

        List<TAchievement> list_to_affect = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];

        foreach (TAchievement o_ach in list_to_affect)
        {
            if (o_ach.b_unlocked)
            {
                continue;
            }

            // Decrement can take i_current below i_initial or below zero; no bound is applied.
            o_ach.i_current -= 1;

            o_ach.b_data_changed = true;
        }
    }
}
