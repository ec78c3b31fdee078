/*
 * Draws debug overlays after the camera renders. It outlines the screen rectangle of every
 * GUITexture found at start, then draws a small square at the current touch position. Both are
 * drawn in normalized orthographic space with one material built from an inline shader.
 */
using UnityEngine;

public class DebugGUITexture : MonoBehaviour
{
    private GUITexture[] _guiTextures;
    private Material _mat;

    private void Start()
    {
        // The list is gathered once at start, so GUITextures created later are not outlined.
        _guiTextures = (GUITexture[])FindObjectsOfType(typeof(GUITexture));
        // The inline shader always passes the depth test, turns off culling and depth writes, and
        // inverts the texture colour, so the lines draw over everything.
        _mat = new Material("Shader \"Hidden/Invert\" {SubShader {    Pass {        ZTest Always Cull Off ZWrite Off        SetTexture [_RenderTex] { combine one-texture }    }}}");
    }

    private void OnPostRender()
    {
        GL.PushMatrix();
        GL.LoadOrtho();
        _mat.SetPass(0);

        foreach (GUITexture guiTexture in _guiTextures)
        {
            if (guiTexture == null)
            {
                continue;
            }

            if (!guiTexture.gameObject.active)
            {
                continue;
            }

            if (!guiTexture.enabled)
            {
                continue;
            }

            // GL.LoadOrtho maps 0..1 onto the screen, so pixel rectangles are divided by the
            // screen size. Example: x 320 on a 640-wide screen becomes 0.5.
            Rect rect = guiTexture.GetScreenRect();
            rect.x /= Screen.width;
            rect.width /= Screen.width;
            rect.y /= Screen.height;
            rect.height /= Screen.height;

            // GL.LINES takes the vertices in pairs, so these eight vertices make four edges:
            // bottom, top, left and right.
            GL.Begin(GL.LINES);
            GL.Vertex3(rect.xMin, rect.yMin, 0.1f);
            GL.Vertex3(rect.xMax, rect.yMin, 0.1f);
            GL.Vertex3(rect.xMin, rect.yMax, 0.1f);
            GL.Vertex3(rect.xMax, rect.yMax, 0.1f);
            GL.Vertex3(rect.xMin, rect.yMin, 0.1f);
            GL.Vertex3(rect.xMin, rect.yMax, 0.1f);
            GL.Vertex3(rect.xMax, rect.yMin, 0.1f);
            GL.Vertex3(rect.xMax, rect.yMax, 0.1f);
            GL.End();
        }

        // The touch marker is a square that reaches 0.01 of the screen size to each side of the
        // touch point.
        GL.Begin(GL.QUADS);
        Vector3 touchPosition = InputManager.CurrentTouchPosition;
        touchPosition.x /= Screen.width;
        touchPosition.y /= Screen.height;
        float size = 0.01f;
        GL.Vertex3(touchPosition.x - size, touchPosition.y - size, 0.2f);
        GL.Vertex3(touchPosition.x + size, touchPosition.y - size, 0.2f);
        GL.Vertex3(touchPosition.x + size, touchPosition.y + size, 0.2f);
        GL.Vertex3(touchPosition.x - size, touchPosition.y + size, 0.2f);
        GL.End();

        GL.PopMatrix();
    }
}
