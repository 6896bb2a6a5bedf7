/*
 * Shows unlock notices one at a time. The manager's unlock event queues the achievement; while
 * nothing is on screen, the next title is written and the container slides down, waits
 * time_showing, slides back, and then the next queued one is shown. Pressing A raises the JUMP
 * increment event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TAchievementEffect : MonoBehaviour
{
    public GameObject go_effect_container;
    Queue<TAchievement> q_waiting_to_show;
    public tk2dTextMesh text_title;
    public float y_movement;
    public float time_showing;
    bool b_showing;

	// Use this for initialization
	void Start ()
    {
        TAchievementsManager.Instance.OnAchievementUnlock += EffectUnlock;
        q_waiting_to_show = new Queue<TAchievement>();
        // b_showing stays true from the first slide until OnFinish, so unlocks that arrive
        // meanwhile only wait in the queue.
        b_showing = false;
	}

    void EffectUnlock(TAchievement _ach)
    {
        q_waiting_to_show.Enqueue(_ach);
        ShowEffect();
    }

    void ShowEffect()
    {
        if(b_showing)
        {
            return;
        }

        if(q_waiting_to_show.Count == 0)
        {
            return;
        }

        TAchievement current_to_show = q_waiting_to_show.Dequeue();
        text_title.text = current_to_show.s_title;
        text_title.Commit();

        b_showing = true;
        // iTween calls GoBack and OnFinish by name on this GameObject, so renaming either one
        // stops the chain.
        iTween.MoveBy(go_effect_container, iTween.Hash("y", -y_movement, "time", 0.5f, "oncomplete", "GoBack", "oncompletetarget", gameObject, "islocal", true));
    }

    void GoBack()
    {
        iTween.MoveBy(go_effect_container, iTween.Hash("y", y_movement, "time", 0.5f, "oncomplete", "OnFinish", "oncompletetarget", gameObject, "delay", time_showing,"islocal", true));
    }

    void OnFinish()
    {
        b_showing = false;
        ShowEffect();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.A))
        {
            Jump();
        }
	}

    void Jump()
    {
        Debug.Log("lalala");
        TAchDispacher_Int.RegisterEvent_Increment("JUMP");
    }
}
