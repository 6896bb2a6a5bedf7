/*
 * Stores a world button's number, parsed from its name. When unblocked and clicked, it saves the
 * world, loads its levels and moves the logo.
 */
using UnityEngine;

public class WorldButton : MonoBehaviour {
	
	public int i_world_number;
	bool blocked = true;
	void Start () 
	{
		// A name like "world_3" yields 3.
		i_world_number = int.Parse (gameObject.name.Split('_')[1]);
	}
	
	public void Unblock()
	{
		blocked = false;
		
		// World 1 skips the lock lookup.
		if(i_world_number > 1)
			transform.Find("lock").gameObject.SetActive(false); 
	}
	
	public void OnClick()
	{
		if(blocked == true)	
			return;
		
		PlayerPrefs.SetInt("selected_world", i_world_number);
		Singleton<Levels>.Instance.Load(i_world_number);
			
		SelectWorld_Screen.Instance.OnClick_World(i_world_number);
	}
}
