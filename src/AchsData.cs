/*
 * Gives static, read-only access to the manager's loaded achievements, handing out each one's
 * AchievementData view instead of the mutable TAchievement.
 */
using UnityEngine;

public class AchsData
{
	public AchsData ()
	{
	}

    public static AchievementData[] GetAchsList()
    {
        AchievementData[] all_achs_data = new AchievementData[TAchievementsManager.Instance.data.list_achievements.Count];

        int i = 0;
        foreach(TAchievement ach in TAchievementsManager.Instance.data.list_achievements)
        {
            all_achs_data[i] = ach.data_struct;
            i++;
        }

        return all_achs_data;
    }

    public static AchievementData GetAchDataByKey(string _key)
    {
        // GetByKey returns null for an unknown key, so reading data_struct then throws a
        // NullReferenceException.
        return TAchievementsManager.Instance.data.GetByKey(_key).data_struct;
    }
}
