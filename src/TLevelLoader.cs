/*
 * Loads scenes either directly or through a loading screen. LoadLevel stores the target in
 * PlayerPrefs and opens level_loader_screen, where this component's Start waits simulated_delay
 * seconds and then loads the stored scene.
 */
using UnityEngine;

public class TLevelLoader : MonoBehaviour
{
    public int simulated_delay;

	// Use this for initialization
	void Start ()
    {
        Invoke("MakeLoad", simulated_delay);
    }

    void MakeLoad()
    {
        Application.LoadLevel(PlayerPrefs.GetString("tlevel_loader_level_to_load"));
    }

    public static void LoadLevel(string _name, bool _with_loader = false)
    {
        if(_with_loader)
        {
            PlayerPrefs.SetString("tlevel_loader_level_to_load", _name);
            Application.LoadLevel("level_loader_screen");
        }
        else
        {
            Application.LoadLevel(_name);
        }
    }

}
