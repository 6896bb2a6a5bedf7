/*
 * Fills one row of the achievements list, placing it below a start position by its index and
 * showing a green or red bubble for completion.
 */
using UnityEngine;

public class TAchievementListItem : MonoBehaviour
{
    public tk2dTextMesh text_title;
    public tk2dTextMesh text_description;
    public tk2dTextMesh text_progress;
    public tk2dSprite sp_checked;

    // Use this for initialization
    void Start()
    {

    }

    public void CreateAt(int i, Vector3 _initial_pos, AchievementData _ach)
    {
        // Example: i = 3 puts the row 0.84 units lower than _initial_pos.
        transform.localPosition = TTools.V3Clone(_initial_pos) - new Vector3(0, .28f * (i), 0);

        text_title.text = _ach.Title;
        text_description.text = _ach.Description;

        string s_sprite = (_ach.IsCompleted) ? "bubble_green" : "bubble_red";
        sp_checked.SetSprite(s_sprite);

        // Bool achievements return here, so text_progress keeps whatever the prefab held; other
        // types show "current/target", e.g. "3/10".
        if (_ach.Type == TAchievement.ACHIVEMENT_TYPE.TBOOL)
        {
            return;
        }

        text_progress.text = _ach.CurrentValue + "/" + _ach.TargetValue;



    }
}
