/*
 * When the remove message arrives, lowers the shared static Alpha by one unit per second until it
 * reaches zero, then destroys this object. LoadingScreenFadeChild objects read that Alpha to fade
 * along with it.
 */
using System.Collections;
using UnityEngine;

public class OnRemoveLoadingScreen : GameBehaviour
{
  private const float FadeSpeed = 1f;

  public static float Alpha = 1.0f;

  private void MSG_OnRemoveLoadingScreen()
  {
    StartCoroutine(FadeScreenOut());
  }

  private IEnumerator FadeScreenOut()
  {
	  while (Alpha > 0.0f)
	  {
		  Alpha -= Time.deltaTime * FadeSpeed;
		  yield return null;
	  }

    Destroy(gameObject);
  }
}
