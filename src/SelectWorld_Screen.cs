/*
 * Runs the world-select screen. On start it puts the pirate logo over the saved world's button,
 * unlocks world buttons from saved progress, and plays a scale-in tween that blocks input until
 * FinishScale runs. A world click moves the logo to that world's button. When the move ends,
 * OnMove waits half a second, then GoToSelectLevel saves the world and loads the level-select
 * scene. Function keys in Update raise, lower or reset the saved progress.
 */
using UnityEngine;

public class SelectWorld_Screen : MonoBehaviour {
	
	public static SelectWorld_Screen Instance;
	public GameObject go_pirate_logo;
	
	/// <summary>
	/// One-based world numbers; the button for world n sits at world_buttons[n-1].
	/// </summary>
	public int i_current_world;
	public int i_targer_world;
	
	/// <summary>
	/// Gates OnClick_World and is cleared by the tweens' completion callbacks, called by name.
	/// </summary>
	public bool movement_blocked;
	
	public WorldButton[] world_buttons;
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () 
	{
		i_current_world = PlayerPrefs.GetInt("selected_world", 1);
		// Keeps the logo's own z so only its x and y follow the button.
		go_pirate_logo.transform.position = new Vector3(world_buttons[i_current_world-1].transform.position.x, world_buttons[i_current_world-1].transform.position.y,  go_pirate_logo.transform.position.z);
				
		movement_blocked = true;
		
		int maxLevel = PlayerPrefs.GetInt("max_level_won", 1);
		
		world_buttons[0].Unblock();
		// World n opens once max_level_won reaches (n-1)*25, so a value of 50 unblocks worlds 1 to
		// 3.
		if(maxLevel >= 25) world_buttons[1].Unblock();
		if(maxLevel >= 50) world_buttons[2].Unblock();
		if(maxLevel >= 75) world_buttons[3].Unblock();
		
		iTween.ScaleTo(go_pirate_logo, iTween.Hash("x",1, "y", 1, "time", 0.5f, "oncomplete", "FinishScale", "oncompletetarget", gameObject));	
	}
	
	public void FinishScale()
	{
		movement_blocked = false;
	}

	public void OnClick_World(int _world)
	{
		if(movement_blocked == true)
			return;
		
		i_targer_world = _world;
		
		iTween.MoveTo(go_pirate_logo, iTween.Hash("x",world_buttons[i_targer_world-1].transform.position.x, "y", world_buttons[i_targer_world-1].transform.position.y, "time", 0.6f, "oncomplete", "OnMove", "oncompletetarget", gameObject));
	}
	
	void OnMove()
	{
		movement_blocked = false;
		i_current_world = i_targer_world;
		
		PlayerPrefs.GetInt("i_current_world", i_current_world);
		
		// Invoke calls the method by name after the delay, leaving the logo visible at its target
		// briefly.
		Invoke("GoToSelectLevel", 0.5f);
	}
	
	void GoToSelectLevel()
	{
		PlayerPrefs.SetInt("selected_world", i_current_world);
		
		TLevelLoader.LoadLevel("SelectLevel_Scene", true);
	}
	
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.F10))
		{
			Debug.Log("Reset All Unlocks");
			PlayerPrefs.SetInt("max_level_won", 1);
		}
		
		if(Input.GetKeyDown(KeyCode.F9))
		{
			// F9 adds one to the saved progress and F8 subtracts one; the new world thresholds
			// apply on the next Start.
			int i_max_level_won = PlayerPrefs.GetInt("max_level_won", 1) + 1;
			PlayerPrefs.SetInt("max_level_won", i_max_level_won);
			
			Debug.Log("Add Unlock Level: New Max: " + i_max_level_won.ToString());
		}
		
		if(Input.GetKeyDown(KeyCode.F8))
		{
			int i_max_level_won = PlayerPrefs.GetInt("max_level_won", 1) - 1;
			PlayerPrefs.SetInt("max_level_won", i_max_level_won);
			
			Debug.Log("Substract Unlock Level: New Max: " + i_max_level_won.ToString());
		}	
	}
	
	public void BackMenu()
	{
		TLevelLoader.LoadLevel("title_screen", true);	
	}
}
