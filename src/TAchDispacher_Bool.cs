/*
 * Sets the bool progress of every still-locked achievement listening to an event name and flags it
 * as changed, so the manager's next CheckAll evaluates and saves it. Unknown event names are
 * ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class TAchDispacher_Bool
{
	public TAchDispacher_Bool ()
	{
	}

    public static void RegisterEvent_Set(string EVENT_NAME, bool _val)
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

            o_ach.b_current = _val;

            o_ach.b_data_changed = true;
        }
    }
    
}
