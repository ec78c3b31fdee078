using UnityEngine;

public class GUIScreenRes : MonoBehaviour
{
	// Use this for initialization
	void Awake()
    {
        // On Awake, this resizes every GUITexture in the scene so its height matches the texture's
        // aspect ratio on the current screen, keeping the width scale as set.
        GUITexture[] guiTextures = (GUITexture[]) FindObjectsOfType(typeof(GUITexture));

        foreach(GUITexture guiTexture in guiTextures)
        {
            if(guiTexture.texture == null)
            {
                Debug.LogWarning("Texture NULL on: " + guiTexture.name);
                continue;
            }

            // A texture at scale 1 by 1 is left unchanged.
            if(guiTexture.transform.localScale.x == 1 &&
                guiTexture.transform.localScale.y == 1)
            {
                continue;
            }

            float aspectRatio = (1.0f * guiTexture.texture.width) / guiTexture.texture.height;

            float xScale = guiTexture.transform.localScale.x;

            float unscaledWidth = xScale * Screen.width;
            float unscaledHeight = unscaledWidth / aspectRatio;

            // For example, a 512x256 texture at x scale 0.5 on a 1024x768 screen is 512 px wide
            // and 256 px tall, giving a y scale of 256 / 768 ≈ 0.33.
            float yScale = unscaledHeight / Screen.height;

            guiTexture.transform.localScale = new Vector3(xScale, yScale, 1);
        }
	}
}
