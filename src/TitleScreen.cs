/*
 * Animates the title screen's elements into place with staggered iTween delays. Once the parrot
 * arrives it starts a rocking loop. Play loads the world-select scene, and the two cheat methods
 * set the saved progress to 100 or 1.
 */
using UnityEngine;

public class TitleScreen : MonoBehaviour 
{
	public GameObject go_title;
	public GameObject go_chest;
	public GameObject go_play_button;
	public GameObject go_parrot;
	
	float f_parrot_direction;
	
	void Start () 
	{
		f_parrot_direction = 1;
		
		iTween.MoveBy(go_title, iTween.Hash("y", -5f, "time", 0.6f, "easetype", iTween.EaseType.easeInBounce));
		iTween.RotateAdd(go_play_button, iTween.Hash("z", 70f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutBounce, "delay", 0.8f));
		iTween.MoveBy(go_chest, iTween.Hash("y", 5f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutBounce, "delay", 0.8f));
		iTween.MoveBy(go_parrot, iTween.Hash("delay", 1.3f, "y", -6.8f , "x", 5f, "time", 0.9f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "StartParrot", "oncompletetarget", gameObject));
	}
	
	public void StartParrot()
	{
		// Flips the sign before each tween, so the first swing is -30 degrees and the next is +30,
		// rocking the parrot between its resting angle and -30.
		f_parrot_direction *= -1;
		
		// Completion calls StartParrot again, so the swing repeats with no end.
		iTween.RotateAdd(go_parrot, iTween.Hash("z", 30f*f_parrot_direction, "time", 0.2f, "oncomplete", "StartParrot", "oncompletetarget", gameObject));
	}
	
	public void Play()
	{
		TLevelLoader.LoadLevel("select_world_screen", true);	
	}
	
	public void Cheat_unlockAll()
	{
		PlayerPrefs.SetInt("max_level_won", 100);
	}
	
	public void Cheat_LockAll()
	{
		PlayerPrefs.SetInt("max_level_won", 1);
	}
}
