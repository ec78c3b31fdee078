using System.Collections;

using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class FadeGuiInOut : MonoBehaviour
{
	public void FadeInGUI()
	{
		StopAllCoroutines();
		StartCoroutine(FadeInGUIImpl(guiTexture));
	}

	public static IEnumerator FadeInGUIImpl(GUITexture gui)
	{
		Color col = gui.color;
		while (col.a < 1.0f)
		{
			col.a += 1.0f * Time.deltaTime;
			gui.color = col;
			yield return null;
		}

		// The last step can overshoot, for example 0.98 + 0.05 = 1.03, so the alpha is snapped to
		// exactly 1.
		col.a = 1.0f;
		gui.color = col;
	}

	public void FadeOutGUI()
	{
		StopAllCoroutines();
		StartCoroutine(FadeOutGUIImpl(guiTexture));
	}

	public static IEnumerator FadeOutGUIImpl(GUITexture gui)
	{
		Color col = gui.color;
		while (col.a > 0.0f)
		{
			col.a -= 1.0f * Time.deltaTime;
			gui.color = col;
			// Fades the attached GUITexture's alpha in or out at one unit per second. Starting a
			// fade stops any running one, so the two directions never fight. The static coroutines
			// can also drive any other GUITexture.
			yield return null;
		}

		col.a = 0.0f;
		gui.color = col;
	}
}
