/*
 * Builds the achievements screen by cloning one row prefab per entry once the manager is
 * initialized, then hides the prefab and extends the scroll area.
 */
using UnityEngine;

public class TAchievementsList : MonoBehaviour
{
    public TAchievementListItem prefab_item;
    public tk2dUIScrollableArea scroll_area;

    // Use this for initialization
    void Start()
    {
        // The manager initializes in its own Start, which may run before or after this one, so
        // both orders are handled.
        if (TAchievementsManager.Instance.Initialized)
        {
            OnManagerInit();
        }
        else
        {
            TAchievementsManager.Instance.OnInitialized += OnManagerInit;
        }
    }

    void OnManagerInit()
    {
        scroll_area.ContentLength = scroll_area.MeasureContentLength();
        float y_content_multiply = scroll_area.ContentLength;

        int i = 0;
        foreach (AchievementData ach_data in AchsData.GetAchsList())
        {
            TAchievementListItem item = Instantiate(prefab_item) as TAchievementListItem;
            item.transform.parent = prefab_item.transform.parent;
            item.CreateAt(i, prefab_item.transform.localPosition, ach_data);
            Debug.Log(AchsData.GetAchDataByKey(ach_data.IdKey).Description);

            i++;
        }

        prefab_item.gameObject.SetActive(false);

        // The new length is the measured content plus 1.5 times the length measured before the
        // rows were added; e.g. an initial 2 and a measured 6 give 6 + 3 = 9.
        scroll_area.ContentLength = scroll_area.MeasureContentLength() + (y_content_multiply * 1.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
