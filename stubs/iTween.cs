// Stand-in for the iTween tween plug-in (no registry serves it): a small working replacement with linear tweens.
using UnityEngine;
using System.Collections;

/// <summary>
/// A tween is a component of the moved object: it runs frame by frame and ends with the object.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBounce, easeInOutBounce, easeOutCubic }

    string s_kind;
    Hashtable d_args;
    float f_delay;
    float f_elapsed;
    bool b_begun;
    Vector3 v_from;
    Vector3 v_to;

    public static Hashtable Hash(params object[] _pairs)
    {
        Hashtable d_hash = new Hashtable();
        for (int i = 0; i + 1 < _pairs.Length; i += 2)
        {
            d_hash[_pairs[i]] = _pairs[i + 1];
        }

        return d_hash;
    }

    public static void MoveTo(GameObject _target, Hashtable _args)
    {
        Launch(_target, "MoveTo", _args);
    }

    public static void MoveBy(GameObject _target, Hashtable _args)
    {
        Launch(_target, "MoveBy", _args);
    }

    public static void ScaleTo(GameObject _target, Hashtable _args)
    {
        Launch(_target, "ScaleTo", _args);
    }

    public static void RotateAdd(GameObject _target, Hashtable _args)
    {
        Launch(_target, "RotateAdd", _args);
    }

    static void Launch(GameObject _target, string _kind, Hashtable _args)
    {
        iTween o_tween = _target.AddComponent<iTween>();
        o_tween.s_kind = _kind;
        o_tween.d_args = _args;
        o_tween.f_delay = o_tween.Number("delay", 0);
    }

    float Number(string _key, float _default)
    {
        return d_args.ContainsKey(_key) ? System.Convert.ToSingle(d_args[_key]) : _default;
    }

    /// <summary>
    /// Where the tween stands: a position, a scale or angles.
    /// </summary>
    Vector3 Value
    {
        get
        {
            if (s_kind == "ScaleTo")
            {
                return transform.localScale;
            }

            return (s_kind == "RotateAdd") ? transform.eulerAngles : transform.position;
        }
        set
        {
            if (s_kind == "ScaleTo")
            {
                transform.localScale = value;
            }
            else if (s_kind == "RotateAdd")
            {
                transform.eulerAngles = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    void Update()
    {
        f_delay -= Time.deltaTime;
        if (f_delay > 0)
        {
            return;
        }

        // The start value is taken when the delay ends; To tweens set x and y, the others add them.
        if (!b_begun)
        {
            b_begun = true;
            v_from = Value;
            bool b_absolute = (s_kind == "MoveTo" || s_kind == "ScaleTo");
            v_to = new Vector3(Number("x", b_absolute ? v_from.x : 0), Number("y", b_absolute ? v_from.y : 0), Number("z", b_absolute ? v_from.z : 0));
            if (!b_absolute)
            {
                v_to = v_from + v_to;
            }
        }

        f_elapsed += Time.deltaTime;
        float f_time = Number("time", 1);
        float f_done = (f_elapsed >= f_time) ? 1 : f_elapsed / f_time;
        Vector3 v_way = v_to - v_from;
        Value = v_from + new Vector3(v_way.x * f_done, v_way.y * f_done, v_way.z * f_done);

        if (f_done < 1)
        {
            return;
        }

        Destroy(this);
        GameObject go_target = d_args.ContainsKey("oncompletetarget") ? (GameObject)d_args["oncompletetarget"] : gameObject;
        if (d_args.ContainsKey("oncomplete"))
        {
            go_target.SendMessage((string)d_args["oncomplete"]);
        }
    }
}
