/*
 * Button that loads levelName, or the current scene when reloadThisScene is set, optionally
 * through the loading screen.
 */
using UnityEngine;

public class TLoadLevel_BTN : MonoBehaviour
{
    public string levelName;
    public bool useLoadingScreen;
    public bool reloadThisScene;

    public void OnClick()
    {
        if(reloadThisScene)
        {
            levelName = Application.loadedLevelName;
        }

        TLevelLoader.LoadLevel(levelName, useLoadingScreen);
    }
}
