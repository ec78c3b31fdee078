/*
 * Keeps a blob shadow under its parent object by casting a ray straight down from the parent each
 * frame. On a hit, the shadow sits on the surface and tilts to match it. On a miss, it is moved
 * out of view.
 */
using UnityEngine;

public class BlobShadowTest : MonoBehaviour
{
    public LayerMask Layer;

    private Transform _parentTransform;
    private Transform _transform;

    private void Awake()
    {
        _transform = this.transform;
        _parentTransform = _transform.parent;
    }

    private void Update()
    {
        RaycastHit hit;
        // The ray runs 200 units down from the parent and only hits colliders on the layers in
        // Layer.
        if (Physics.Raycast(_parentTransform.position, Vector3.down, out hit, 200f, Layer.value))
        {
            // Lifting the shadow 0.1 along the surface normal keeps it from sinking into the
            // surface it lies on.
            _transform.position = hit.point + (hit.normal * 0.1f);
            _transform.up = hit.normal;
        }
        else
        {
            // Placing the shadow 250 below the parent puts it past the 200-unit ray range, so it
            // is out of sight.
            _transform.position = _parentTransform.position + Vector3.down * 250f;
        }
    }
}
