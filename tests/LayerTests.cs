/*
 * Tests for the layer manager. Each test gets an initialized manager with one layer, "front", that
 * holds a single object. The tests check what a layer does to its objects and which new layer
 * names the manager refuses.
 */
using UnityEngine;
using Xunit;

public class LayerTests : GameTest
{
    LayersManager o_manager;
    GameObject go_tree;

    public LayerTests()
    {
        o_manager = new GameObject("layers").AddComponent<LayersManager>();
        o_manager.Initialize();
        go_tree = new GameObject("tree");
        o_manager.AddLayer("front", new[] { go_tree });
    }

    [Fact]
    public void Layer_HidesTurnsOffAndDeletesItsObjects()
    {
        Renderer o_renderer = AddChild(go_tree, "leaves").AddComponent<Renderer>();
        TLayer o_layer = o_manager.GetLayerByName("front");
        // The layer is expected to be a component on the manager's own object, so deleting the
        // layer must remove that component too.
        Assert.Same(o_layer, o_manager.GetComponent<TLayer>());

        o_layer.ShowHide();
        Assert.False(o_renderer.enabled);
        o_layer.ShowHide();
        Assert.True(o_renderer.enabled);

        o_layer.ToggleEnable();
        Assert.False(go_tree.activeSelf);
        o_layer.ToggleEnable();
        Assert.True(go_tree.activeSelf);
        Assert.Equal(new[] { go_tree.GetInstanceID() }, o_layer.GetIDs());

        GameObject go_rock = new GameObject("rock");
        UnityEditor.Selection.gameObjects = new[] { go_rock };
        o_layer.CreateFromSelection();
        Assert.Equal(new[] { go_rock }, o_layer.list_gos);

        o_layer.Delete();
        Assert.Null(o_manager.GetLayerByName("front"));
        Assert.Null(o_manager.GetComponent<TLayer>());
        Assert.Empty(o_manager.all_layers);
    }

    [Fact]
    public void AddLayer_RefusesATakenOrBlankName()
    {
        // Reusing "front" and a whitespace-only name must both be refused, leaving only the layer
        // made in the constructor.
        o_manager.AddLayer("front", new GameObject[0]);
        o_manager.AddLayer("  ", new GameObject[0]);
        Assert.Single(o_manager.list_layers);
    }
}
