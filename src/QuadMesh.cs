/*
 * Builds a single-sided quad mesh once and returns the same cached instance on every call.
 */
using UnityEngine;

public class QuadMesh : MonoBehaviour
{
    /// <summary>
    /// Every caller shares this one mesh, so editing it changes it for all users.
    /// </summary>
    private static Mesh _quadMesh = null;
    public static Mesh GetQuadMeshSingleSided()
    {
        if (_quadMesh != null)
        {
            return (_quadMesh);
        }

        Mesh mesh = new Mesh();

        Vector3[] vertices = new Vector3[4];
        // The quad spans -1 to 1 on X and Y at z 0, so it is 2 units wide and centred on the
        // origin.
        vertices[0] = new Vector3(-1.0f, -1.0f);
        vertices[1] = new Vector3(1.0f, -1.0f);
        vertices[2] = new Vector3(-1.0f, 1.0f);
        vertices[3] = new Vector3(1.0f, 1.0f);

        // The two triangles (0,1,2) and (1,3,2) share the 1–2 diagonal and cover the whole square.
        int[] tris = new int[6];
        tris[0] = 0;
        tris[1] = 1;
        tris[2] = 2;
        tris[3] = 1;
        tris[4] = 3;
        tris[5] = 2;

        // U is reversed against X: the vertex at x = -1 gets u = 1, so the texture is flipped left
        // to right. The Vector3 values become Vector2 with z dropped.
        Vector2[] uv = new Vector2[4];
        uv[0] = new Vector3(1.0f, 0.0f);
        uv[1] = new Vector3(0.0f, 0.0f);
        uv[2] = new Vector3(1.0f, 1.0f);
        uv[3] = new Vector3(0.0f, 1.0f);

        // Every normal points along +Z.
        Vector3[] normals = new Vector3[4];
        for (int i = 0; i < normals.Length; i++)
        {
            normals[i] = Vector3.forward;
        }

        mesh.vertices = vertices;
        mesh.triangles = tris;
        mesh.uv = uv;
        mesh.normals = normals;

        _quadMesh = mesh;
        return (_quadMesh);
    }
}
