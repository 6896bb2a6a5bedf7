/*
 * Acts as the singleton hub for achievements. On Start it loads the saved records into data and
 * indexes them by key and by event name for the dispatchers, then polls every 0.3 seconds. Each
 * poll checks locked achievements, saves once if anything unlocked or changed, and only then
 * raises OnAchievementUnlock for each new unlock. OnInitialized and the Initialized flag let UI
 * code wait for the indexes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TAchievementsManager : MonoBehaviour
{
    static TAchievementsManager m_instance;
    public Dictionary<string, TAchievement> d_achievements;
    public Dictionary<string, List<TAchievement>> d_achievements_by_event_name;
    Queue<TAchievement> q_completed_and_waiting;
    public _achievements_data data;
    

    public delegate void func_OnAchievementUnlock(TAchievement _unlocked_ach);
    public func_OnAchievementUnlock OnAchievementUnlock;

    public delegate void func_OnInitialized();
    public func_OnInitialized OnInitialized;

    public bool Initialized;

    public static TAchievementsManager Instance { get { return m_instance; } }

    void Awake()
    {
        // Instance is set in Awake, so other components can rely on it from their Start onward.
        m_instance = this;
    }

	// Use this for initialization
	void Start ()
    {
        Initialize();
    }

    public List<TAchievement> GetAchsList()
    {
        // Returns a new list holding the same achievement objects: adding or removing entries
        // leaves data alone, but changing an entry does not.
        return new List<TAchievement>(data.list_achievements);
    }

    void Initialize()
    {
        if(!PlayerPrefs.HasKey("TAchievementPlayed"))
        {
            PlayerPrefs.SetInt("TAchievementPlayed", 1);
        }

        // LoadFromXML replaces data.list_achievements with freshly deserialized objects, so
        // indexing has to follow it.
        data.LoadFromXML();

        d_achievements = new Dictionary<string,TAchievement>();
        d_achievements_by_event_name = new Dictionary<string,List<TAchievement>>();
        

        q_completed_and_waiting = new Queue<TAchievement>();
        foreach (TAchievement o_ach in data.list_achievements)
        {
            AddAchievement(o_ach);
        }

        InvokeRepeating("CheckAll", 0.0f, 0.3f);

        Initialized = true;
        if (OnInitialized != null)
        {
            OnInitialized();
        }
    }

    public void CheckAll()
    {
        bool b_make_save = false;
        foreach (KeyValuePair<string, TAchievement> pair in d_achievements)
        {
            if(pair.Value.b_unlocked)
            {
                continue;
            }
            
            // A true result here is always a new unlock, since unlocked achievements were skipped
            // above.
            if(pair.Value.Check())
            {
                b_make_save = true;
                q_completed_and_waiting.Enqueue(pair.Value);
            }

            if(pair.Value.b_data_changed)
            {
                b_make_save = true;
                pair.Value.b_data_changed = false;
            }
        }

        if(b_make_save)
        {
            data.SaveASXML();
        }

        // Listeners run after the save, so whatever they read has already been persisted.
        while(q_completed_and_waiting.Count > 0)
        {
            TAchievement next_ach = q_completed_and_waiting.Dequeue();
            if(OnAchievementUnlock != null)
            {
                OnAchievementUnlock(next_ach);
            }
        }
    }

    void AddAchievement(TAchievement _ach)
    {
        if (!d_achievements_by_event_name.ContainsKey(_ach.s_event_name))
        {
            d_achievements_by_event_name.Add(_ach.s_event_name, new List<TAchievement>());
        }

        d_achievements_by_event_name[_ach.s_event_name].Add(_ach);

        _ach.Initialize();

        // Dictionary.Add throws on a second achievement with the same s_key_name, after that
        // achievement has already joined its event list.
        d_achievements.Add(_ach.s_key_name, _ach);

        // Runs on every load and in ResetAllSavedData, so these achievements start each session
        // from their initial values.
        if(_ach.b_reset_on_load)
        {
            _ach.ResetToInitial();
        }
    }

    /// <summary>
    /// S saves immediately and F resets all progress, in any scene that contains the manager.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            data.SaveASXML();
        }

        if(Input.GetKeyDown(KeyCode.F))
        {
            ResetAllSavedData();
        }
    }

    /// <summary>
    /// LoadFromXML builds a new list, so the manager's dictionaries are indexed again over it.
    /// </summary>
    public void ResetAllSavedData()
    {
        data.ResetAll();

        data.LoadFromXML();

        d_achievements.Clear();
        d_achievements_by_event_name.Clear();
        foreach (TAchievement o_ach in data.list_achievements)
        {
            AddAchievement(o_ach);
        }
    }
}
