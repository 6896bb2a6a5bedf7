/*
 * Builds a grid of level buttons from one prefab, split into pages of up to 25. Names, scene names
 * and stars come from the level number, and the prefab is destroyed afterwards.
 */
using UnityEngine;

public class TLevelsList : MonoBehaviour
{
    public TLevelFromList levelContainerPrefab;
    public tk2dUIScrollableArea scrollArea;

    public int levelsQuantity;
    public bool useBasicName;
    public string[] namesForLevels;
    public Vector3 elementOffsets;

    public int elementPerRow;
    public bool diferentiateCompleted;
    public bool useLockedLevels;

	// Use this for initialization
	void Start () {

        int MAX_IN_PAGE = 25;

        // The last page holds the rest, so 30 levels make a page of 25 and one of 5.
        int total_divisions = (levelsQuantity + MAX_IN_PAGE - 1) / MAX_IN_PAGE;
        

        float y_additional = 0;

        int level_number_suffix = 0;

        for(int i=0; i<total_divisions; i++)
        {

            // Each page starts 10 row heights below the previous one; with elementOffsets.y of
            // 0.5, page i = 2 gets an offset of 9 + 1 = 10.
            y_additional = elementOffsets.y * 9 * i + (elementOffsets.y * i);

            // level_number_suffix keeps counting across pages and ends the last page early.
            for (int k=0; k<MAX_IN_PAGE && level_number_suffix<levelsQuantity; k++)
            {
                level_number_suffix++;
                TLevelFromList level = Instantiate(levelContainerPrefab) as TLevelFromList;
                // With elementPerRow 5, k = 7 lands in column 2, row 1; an elementPerRow of 0
                // divides by zero.
                int col = k % elementPerRow;
                int row = k / elementPerRow;

                level.transform.parent = levelContainerPrefab.transform.parent;
                level.transform.localPosition = levelContainerPrefab.transform.localPosition;
                level.transform.localPosition += new Vector3(col * elementOffsets.x, -row * elementOffsets.y - y_additional, 0);


               
                string s_level_name = "Level " + level_number_suffix.ToString("00");
                string s_level_scene = "Level_" + level_number_suffix.ToString("00");


                // Stars come from the key "stars_" plus the scene name, e.g. stars_Level_07, and
                // default to 0.
                int last_stars_earned = PlayerPrefs.GetInt("stars_" + s_level_scene, 0);

                level.SetUp(s_level_name, last_stars_earned, s_level_scene);
                
            }
        }


        scrollArea.ContentLength = scrollArea.MeasureContentLength();
        Destroy(levelContainerPrefab.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
