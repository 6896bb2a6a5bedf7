/*
 * Looks up the achievements indexed under an event name and either overwrites or adds to f_current
 * on each one not yet unlocked. Each is marked changed for the manager's periodic check and save.
 */
using UnityEngine;
using System.Collections.Generic;

public class TAchDispacher_Float
{
    public static void RegisterEvent_SetCurrent(string EVENT_NAME, float _val)
    {
        if(!TAchievementsManager.Instance.d_achievements_by_event_name.ContainsKey(EVENT_NAME))
        {

            return;
        }

        List<TAchievement> list_to_affect = TAchievementsManager.Instance.d_achievements_by_event_name[EVENT_NAME];

        foreach (TAchievement o_ach in list_to_affect)
        {
            // Skipping unlocked achievements freezes their value at what it was when they
            // unlocked.
            if (o_ach.b_unlocked)
            {
                continue;
            }

            o_ach.f_current = _val;

            o_ach.b_data_changed = true;
        }
    }

    public static void RegisterEvent_AddToCurrent(string EVENT_NAME, float _val)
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

            // Example: f_current 2.5 plus _val 1.5 gives 4.0; a negative _val subtracts.
            o_ach.f_current += _val;

            o_ach.b_data_changed = true;
        }
    }
}
