/*
 * Writes the chosen layer's number into the renderer's material render queue when the component
 * starts. Setting RenderQueue only stores the value, so a later change needs a call to
 * UpdateRenderQueue.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class SetMaterialRenderQueue : MonoBehaviour
{
    /// <summary>
    /// Each value is the number written to renderQueue; the numbered Transparent layers sort just
    /// after the default transparent queue, in order.
    /// </summary>
    public enum RenderQueueLayer
    {
        Background = 1000,
        Geometry = 2000,
        TransparentDefault = 3000,
        Transparent1 = 3001,
        Transparent2 = 3002,
        Transparent3 = 3003,
        Transparent4 = 3004,
        Transparent5 = 3005,
        Overlay = 4000,
    }

    [HideInInspector]
    [SerializeField]
    private RenderQueueLayer _renderQueue;

    [ExposeInDesigner("Render Queue")]
    public RenderQueueLayer RenderQueue
    {
        get
        {
            return _renderQueue;
        }
        set
        {
            _renderQueue = value;
        }
    }

    public void UpdateRenderQueue()
    {
        renderer.material.renderQueue = (int)_renderQueue;
    }

    private void Reset()
    {

    }

    private void Start()
    {
        UpdateRenderQueue();
    }

}
