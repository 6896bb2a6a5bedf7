/*
 * Keeps named TLayer components, each grouping scene objects, and adds them to its own GameObject.
 * all_layers mirrors list_layers as an array and is rebuilt after every add or delete. Initialize
 * must run before AddLayer or GetLayerByName, because both read list_layers.
 */
using UnityEngine;
using System.Collections.Generic;

public class LayersManager : MonoBehaviour
{
    public List<TLayer> list_layers;
    public GameObject[] lele;


    public TLayer[] all_layers;

    public void Initialize()
    {
        if(list_layers == null)
        {
            list_layers = new List<TLayer>();
        }
    }

    public void AddLayer(string _layer_name, GameObject[] _objects)
    {
        // The duplicate check runs before the blank check, so a null name passes it and then
        // throws at Trim.
        if(null != GetLayerByName(_layer_name))
        {
            Debug.LogError("**** Evlevia Layering: there already exists a layer with that name");
            return;
        }

        if(_layer_name.Trim() == string.Empty)
        {
            Debug.LogError("**** Evlevia Layering: Use a valid layer name");
            return;
        }

        TLayer o_layer_container = gameObject.AddComponent<TLayer>();
        o_layer_container.layer_name = _layer_name;
        // Copying the array means later changes to the caller's array do not alter the layer.
        o_layer_container.list_gos = new List<GameObject>(_objects);
        
        list_layers.Add(o_layer_container);

        all_layers = list_layers.ToArray();
    }

    public TLayer GetLayerByName(string _name)
    {
        foreach(TLayer layer in list_layers)
        {
            if(layer.layer_name == _name)
            {
                return layer;
            }
        }

        return null;
    }

    public void DeleteLayer(TLayer _layer)
    {
        list_layers.Remove(_layer);
        all_layers = list_layers.ToArray();
        // Destroy removes only the TLayer component, not the GameObjects it grouped.
        Destroy(_layer);
    }

}
