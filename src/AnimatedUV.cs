/*
 * Plays a sprite-sheet animation by moving the main texture's offset across a grid of TilesX by
 * TilesY frames. Awake scales the texture to one cell and starts UpdateTexture, repeating every
 * SecondsPerFrame. Each call steps through the cells row by row and wraps after the last frame.
 */
using UnityEngine;

public class AnimatedUV : MonoBehaviour
{
    private const string PropertyName = "_MainTex";

    public bool SharedMaterial = false;

    public float SecondsPerFrame = 1;
    public int TilesX = 24;
    public int TilesY = 1;
    public Vector2 Tiling = new Vector2(1, 1);   // additional tiling

    private Vector2 _dimensionsOfEachFrame;
    private Material _material;
    private int _totalNumFrames;
    private int _index;

    void Awake()
    {
        // With SharedMaterial set, every renderer using that material animates in step.
        _material = SharedMaterial ? renderer.sharedMaterial : renderer.material;
        _totalNumFrames = TilesX * TilesY;
        _dimensionsOfEachFrame = new Vector2(1.0f /TilesX, 1.0f/TilesY);
        Vector2 scale = _dimensionsOfEachFrame;
            scale.x *= Tiling.x;
            scale.y *= Tiling.y;

        _material.mainTextureScale = scale;

        InvokeRepeating("UpdateTexture", 0.0f, SecondsPerFrame);
        
    }
    void UpdateTexture()
    {
        int xIndex = _index % TilesX;
        int yIndex = _index / TilesX;

        // Rows are counted from the top because the UV origin is bottom-left; with TilesY = 2, row
        // 0 gets a y offset of 1 - 0.5 - 0 = 0.5.
        Vector2 offset = new Vector2(xIndex * _dimensionsOfEachFrame.x,
            1.0f - _dimensionsOfEachFrame.y - yIndex * _dimensionsOfEachFrame.y);

        _material.SetTextureOffset(PropertyName, offset);
        _index++;
        if(_index == _totalNumFrames)
        {
            _index = 0;
        }
    }
}
