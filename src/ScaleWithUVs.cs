/*
 * Each frame sets the material's horizontal tiling to match the X scale of its grandparent, so the
 * texture repeats instead of stretching.
 */
using UnityEngine;

public class ScaleWithUVs : MonoBehaviour
{
    private Vector2 _textureScale;

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        _textureScale.y = 1.0f;
        // This needs both a parent and a grandparent. Example: a grandparent X scale of 3 tiles
        // the texture three times across.
        _textureScale.x = transform.parent.parent.localScale.x;
        renderer.material.mainTextureScale = _textureScale;
    }
}
