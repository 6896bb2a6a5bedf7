/*
 * Holds one achievement record: the same object carries its authored settings (key, event name,
 * type, condition, target and initial values) and its live progress. All of these are saved as
 * attributes of one XML element. Only the fields matching ach_type are used, e.g. i_current and
 * i_target for TINT. Dispatchers write the current field, the manager calls Check periodically,
 * and AchievementData exposes display strings over the live object.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable()]
public class TAchievement
{
    /// <summary>
    /// TSTRING has fields but no case in Check or in the display properties, so a string
    /// achievement never unlocks through Check.
    /// </summary>
    public enum ACHIVEMENT_TYPE { TFLOAT = 0, TINT, TBOOL, TSTRING };

    /// <summary>
    /// Ignored for TBOOL, which always tests equality.
    /// </summary>
    public enum CONDITION {EQUALS = 0, EQ_GREATER, EQ_LESSER};

    [XmlAttribute("f_target")]
    public float f_target;
    [XmlAttribute("i_target")]
    public int i_target;
    [XmlAttribute("s_target")]
    public string s_target;
    [XmlAttribute("b_target")]
    public bool b_target;
    [XmlAttribute("f_current")]
    public float f_current;
    [XmlAttribute("i_current")]
    public int i_current;
    [XmlAttribute("s_current")]
    public string s_current;
    [XmlAttribute("b_current")]
    public bool b_current;

    [XmlAttribute("f_initial")]
    public float f_initial;
    [XmlAttribute("i_initial")]
    public int i_initial;
    [XmlAttribute("s_initial")]
    public string s_initial;
    [XmlAttribute("b_initial")]
    public bool b_initial;

    [XmlAttribute("b_decrement")]
    public bool b_decrement;

    [XmlAttribute("s_key_name")]
    public string s_key_name;

    /// <summary>
    /// When set, the manager rolls the achievement back to its initial values each time it indexes
    /// it, which happens on every load, so progress does not carry across sessions.
    /// </summary>
    [XmlAttribute("b_reset_on_load")]
    public bool b_reset_on_load;

    /// <summary>
    /// Once true, CheckAll skips the achievement and the dispatchers stop changing its value until
    /// ResetToInitial clears it.
    /// </summary>
    [XmlAttribute("b_unlocked")]
    public bool b_unlocked;

    [XmlAttribute("s_title")]
    public string s_title;
    [XmlAttribute("s_description")]
    public string s_description;
    [XmlAttribute("s_event_name")]
    public string s_event_name;

    [XmlAttribute("ach_type")]
    public ACHIVEMENT_TYPE ach_type;
    [XmlAttribute("condition_type")]
    public CONDITION condition_type;

    [XmlAttribute("s_requires")]
    public string s_requires;


    /// <summary>
    /// Not serialized: a deserialized object has this null until Initialize runs, which the manager
    /// does while indexing.
    /// </summary>
    [XmlIgnore]
    public AchievementData data_struct;

    /// <summary>
    /// Set by the dispatchers and cleared by CheckAll once it has triggered a save; not stored in
    /// XML.
    /// </summary>
    [XmlIgnore]
    public bool b_data_changed;

	public TAchievement()
	{
       
	}

    public void Initialize()
    {
        // AchievementData keeps a reference to this object, so its properties show later changes
        // without being rebuilt.
        data_struct = new AchievementData(this);
        
    }

    public string TypeInitial()
    {
        if(ach_type == ACHIVEMENT_TYPE.TBOOL)
        {
            return "B";
        }
        else if(ach_type == ACHIVEMENT_TYPE.TINT)
        {
            return "I";
        }

        // Any type other than TBOOL or TINT, TSTRING included, yields "F".
        return "F";
    }

    public bool HasAllRequirements()
    {
        return true;
    }

    /// <summary>
    /// Blanks the authored settings as well as the progress; s_initial, ach_type, condition_type
    /// and s_requires keep their values.
    /// </summary>
    public void Reset()
    {
        f_target = 0;
        i_target = 0;
        s_target = string.Empty;
        b_target = false;

        f_current = 0;
        i_current = 0;
        s_current = string.Empty;

        i_initial = 0;
        f_initial = 0;
        b_initial = false;

        b_current = false;
        b_decrement = false;

        s_key_name = string.Empty;
        b_reset_on_load = false;
        b_unlocked = false;
        s_title = string.Empty;

        s_description = string.Empty;
        s_event_name = string.Empty;
        b_reset_on_load = false;

    }

    /// <summary>
    /// Restores only the int, float and bool progress and relocks; s_current and all settings stay
    /// as they are.
    /// </summary>
    public void ResetToInitial()
    {
        i_current = i_initial;
        f_current = f_initial;
        b_current = b_initial;
        b_unlocked = false;

    }

    /// <summary>
    /// Copies every serialized field, settings and progress alike. data_struct and b_data_changed
    /// are left untouched, so a fresh copy has no data_struct until Initialize.
    /// </summary>
    public void CopyFrom(TAchievement _orig_ach)
    {
        f_target = _orig_ach.f_target;
        i_target = _orig_ach.i_target;
        s_target = _orig_ach.s_target;
        b_target = _orig_ach.b_target;

        i_initial = _orig_ach.i_initial;
        f_initial = _orig_ach.f_initial;
        b_initial = _orig_ach.b_initial;
        s_initial = _orig_ach.s_initial;

        f_current = _orig_ach.f_current;
        i_current = _orig_ach.i_current;
        s_current = _orig_ach.s_current;
        b_current = _orig_ach.b_current;
        b_decrement = _orig_ach.b_decrement;

        s_key_name = _orig_ach.s_key_name;
        b_reset_on_load = _orig_ach.b_reset_on_load;
        b_unlocked = _orig_ach.b_unlocked;
        s_title = _orig_ach.s_title;
        s_description = _orig_ach.s_description;
        s_event_name = _orig_ach.s_event_name;

        condition_type = _orig_ach.condition_type;
        ach_type = _orig_ach.ach_type;
        s_requires = _orig_ach.s_requires;
        b_reset_on_load = _orig_ach.b_reset_on_load;

    }

    /// <summary>
    /// Recomputes b_unlocked from the current values and returns it, so it can also set it back to
    /// false. CheckAll skips unlocked achievements first, so there it runs only on locked ones, and
    /// a true result means a new unlock.
    /// </summary>
    public bool Check()
    {
        switch(ach_type)
        {
            case ACHIVEMENT_TYPE.TFLOAT:
                CheckFloat();
                break;
            case ACHIVEMENT_TYPE.TINT:
                CheckInt();
                break;
            case ACHIVEMENT_TYPE.TBOOL:
                CheckBool();
                break;
        }

        return b_unlocked;
    }

    void CheckFloat()
    {
        if(condition_type == CONDITION.EQUALS)
        {
            // Exact comparison: accumulated float sums can land just beside the target and never
            // match.
            b_unlocked = (f_current == f_target);
        }

        if(condition_type == CONDITION.EQ_GREATER)
        {
            b_unlocked = (f_current >= f_target);
        }

        if(condition_type == CONDITION.EQ_LESSER)
        {
            b_unlocked = (f_current <= f_target);
        }
    }

    void CheckInt()
    {
        if(condition_type == CONDITION.EQUALS)
        {
            b_unlocked = (i_current == i_target);
        }

        if (condition_type == CONDITION.EQ_GREATER)
        {
            // Example: i_current 4 against i_target 5 stays locked; one Increment makes it 5, and
            // the next Check unlocks it.
            b_unlocked = (i_current >= i_target);
        }

        if (condition_type == CONDITION.EQ_LESSER)
        {
            b_unlocked = (i_current <= i_target);
        }
    }


    void CheckBool()
    {
        // With b_target false, the default b_current of false meets the target on the first check.
        b_unlocked = (b_current == b_target);
    }
}

/// <summary>
/// Read-only view over one TAchievement for UI code; each property reads the live object at call
/// time.
/// </summary>
public class AchievementData
{
    TAchievement m_tachievement;
    public AchievementData(TAchievement _ach)
    {
        m_tachievement = _ach;
    }

    public bool IsCompleted { get { return m_tachievement.b_unlocked; } }

    public string Title { get { return m_tachievement.s_title; } }
    public string Description { get { return m_tachievement.s_description; } }
    public string IdKey { get { return m_tachievement.s_key_name; } }

    /// <summary>
    /// Picks the current field matching ach_type and converts it with ToString, so bools read
    /// "True" or "False". TSTRING gets an empty string.
    /// </summary>
    public string CurrentValue
    {
        get
        {
            string s_cur_value = string.Empty;

            switch(m_tachievement.ach_type)
            {
                case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
                    s_cur_value = m_tachievement.f_current.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TINT:
                    s_cur_value = m_tachievement.i_current.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TBOOL:
                    s_cur_value = m_tachievement.b_current.ToString();
                    break;

            }
            return s_cur_value;
        }
    }
    /// <summary>
    /// Uses the same per-type choice as CurrentValue, over the initial fields.
    /// </summary>
    public string InitialValue
    {
        get
        {
            string s_initial_value = string.Empty;

            switch(m_tachievement.ach_type)
            {
                case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
                    s_initial_value = m_tachievement.f_initial.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TINT:
                    s_initial_value = m_tachievement.i_initial.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TBOOL:
                    s_initial_value = m_tachievement.b_initial.ToString();
                    break;
            }

            return s_initial_value;
        }
    }

    public string TargetValue
    {
        get
        {
            string s_target_value = string.Empty;

            switch (m_tachievement.ach_type)
            {
                case TAchievement.ACHIVEMENT_TYPE.TFLOAT:
                    s_target_value = m_tachievement.f_target.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TINT:
                    s_target_value = m_tachievement.i_target.ToString();
                    break;
                case TAchievement.ACHIVEMENT_TYPE.TBOOL:
                    s_target_value = m_tachievement.b_target.ToString();
                    break;
            }

            return s_target_value;
        }
    }

    public TAchievement.ACHIVEMENT_TYPE Type { get { return m_tachievement.ach_type; } }


}
