/*
 * One button in the level list: SetUp shows the name and earned stars and remembers the scene, and
 * OnClick loads that scene.
 */
using UnityEngine;

public class TLevelFromList : MonoBehaviour
{
    public int levelNumber;
    public int starsNumber;
    public bool loadWithLoader;
    public tk2dTextMesh text_title;
    public tk2dSprite[] stars;

    string levelNameScene;
    

	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SetUp(string _name, int _stars_earned, string _scene_name)
    {
        text_title.text = _name;
        levelNameScene = _scene_name;

        for(int i = 0; i<stars.Length; i++)
        {
            string s_new_sprite = string.Empty;
            // Stars fill from the left: with 3 sprites and 2 earned, indices 0 and 1 are full and
            // index 2 is empty.
            if(i+1 <= _stars_earned)
            {
                s_new_sprite = "list_star_full";
            }
            else
            {
                s_new_sprite = "list_star_empty";
            }

            stars[i].SetSprite(s_new_sprite);

        }
    }

    public void OnClick()
    {
        // loadWithLoader decides whether the loading screen comes first.
        TLevelLoader.LoadLevel(levelNameScene, loadWithLoader);
    }

}
