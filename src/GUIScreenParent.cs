/*
 * Singleton holding the full-screen GUI textures. On Awake it registers itself as the instance and
 * hides every GUITexture beneath it, so each screen stays hidden until other code enables it.
 */
using UnityEngine;

public class GUIScreenParent : MonoBehaviour
{
    private static GUIScreenParent _instance;

    public GUITexture CreditsScreen;
    public GUITexture GameOver;
    public GUITexture BlackOverlay;
    public GUITexture Hints;

    public static GUIScreenParent GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;

        GUITexture[] guiTextures = transform.GetComponentsInChildren<GUITexture>();
        foreach(GUITexture tex in guiTextures)
        {
            tex.enabled = false;
        }
    }
}
