/*
 * A named group of scene objects that can be hidden by switching off renderers or disabled by
 * deactivating the objects. LayersManager adds it to its own GameObject, and Delete relies on
 * finding that manager there.
 */
using UnityEngine;
using System.Collections.Generic;

public class TLayer : MonoBehaviour
{
    public string layer_name;
    public List<GameObject> list_gos;
    public List<int> list_ids;
    public bool b_is_hidden;
    public bool b_enabled;

    public TLayer()
    {
        list_gos = new List<GameObject>();
        b_is_hidden = false;
        b_enabled = true;
    }

    public void CreateFromSelection()
    {
        // Uses the editor's current selection; the UnityEditor namespace is available only in the
        // editor.
        list_gos = new List<GameObject>(UnityEditor.Selection.gameObjects);
    }

    public int[] GetIDs()
    {
        int[] ids = new int[list_gos.Count];
        int i = 0;

        foreach(GameObject go in list_gos)
        {
            ids[i] = go.GetInstanceID();
            i++;
        }

        return ids;
    }


    public void Delete()
    {
        GetComponent<LayersManager>().DeleteLayer(this);
    }

    /// <summary>
    /// A hidden layer has its renderers off.
    /// </summary>
    public void ShowHide()
    {
        b_is_hidden = ! b_is_hidden;

        foreach(GameObject go in list_gos)
        {
            // GetComponentsInChildren includes the object itself but skips inactive children by
            // default, so objects disabled by ToggleEnable are not reached.
            Renderer[] renderers = go.transform.GetComponentsInChildren<Renderer>();

            foreach(Renderer o_render in renderers)
            {
                o_render.enabled = !b_is_hidden;
            }
        }
    }

    public void ToggleEnable()
    {
        b_enabled = !b_enabled;

        foreach (GameObject go in list_gos)
        {
            go.SetActive(b_enabled);
        }
    }

}
