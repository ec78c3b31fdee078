/*
 * Each update, copies OnRemoveLoadingScreen.Alpha into this object's GUITexture colour and
 * renderer material colour. This makes the object fade along with the loading screen.
 */
using UnityEngine;

public class LoadingScreenFadeChild : GameBehaviour
{
	private GUITexture _guiTexture;
	private Renderer _renderer;

	public static float Alpha = 1.0f;

  public override void OnStart()
  {
    _guiTexture = guiTexture;
	  _renderer = renderer;
  }

  public override void OnUpdate()
  {
	  // An object may have either component or neither, so each one is checked on its own.
	  if (_guiTexture != null)
	  {
		  Color col = _guiTexture.color;
		  col.a = OnRemoveLoadingScreen.Alpha;
		  _guiTexture.color = col;
	  }

	  if (_renderer != null)
	  {
		  Color col = _renderer.material.color;
		  col.a = OnRemoveLoadingScreen.Alpha;
		  _renderer.material.color = col;
	  }
  }
}
