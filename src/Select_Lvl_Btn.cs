/*
 * Drives one numbered level button that reads its number from its GameObject name. It unlocks
 * itself from saved progress for the selected world, and when clicked it starts that level in the
 * play scene.
 */
using UnityEngine;

public class Select_Lvl_Btn : MonoBehaviour {
	
	tk2dTextMesh text_number;
	int level_number;
	tk2dUIItem item;
	bool locked = true;
	
	void Start()
	{
		text_number = transform.FindChild("text_number").gameObject.GetComponent<tk2dTextMesh>();
		level_number = int.Parse (gameObject.name);
		
		text_number.text = level_number.ToString();
		
		item = gameObject.GetComponent<tk2dUIItem>();
		
		item.OnClick += HandleOnClick;
		
		
		int currentWorld = PlayerPrefs.GetInt("selected_world", 1);
		
		int maxLevel = PlayerPrefs.GetInt("max_level_won", 1);
		// Each world holds 25 levels, so button "3" in world 2 is overall level 28.
		int myLevel = level_number + ((currentWorld - 1) * 25);
		
		// Allows one level beyond the highest won: level 28 opens once max_level_won is 27.
		if(myLevel <= maxLevel + 1)
		{
			locked = false;
			transform.FindChild("sp_block").gameObject.SetActive(false);
		}
	}
	
	void HandleOnClick ()
	{
		if(locked == true)	
			return;
		
		// Stores the number within the world, not the overall number.
		PlayerPrefs.SetInt("selected_level", level_number);
		TLevelLoader.LoadLevel("MainPlayScene", true);
		
		Analytics.gua.sendEventHit("LevelStart", level_number.ToString());
	}
	
	
	void Update()
	{
	
	}
}
