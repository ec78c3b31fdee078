/*
 * Provides an abstract menu made of child GUITexture buttons, each mapped to a delegate in
 * _buttonDict. On start, the subclass registers buttons through InitializeMenu, all buttons are
 * set to hover-off colour, and the menu closes instantly. OpenMenu and CloseMenu run instant,
 * slide-up or fade transitions and register the menu with the parlour menu. Each fixed update, a
 * held finger or mouse highlights buttons under it, and a release invokes the first hit button.
 * Presses are debounced by a time shared across all menus.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public abstract class MenuSystem : MenuBase
{
	public float MoveOnOffSpeed = 1.0f;
	
	/// <summary>
	/// Fade-in ends at 0.6 alpha, whereas a slide-up open sets alpha to 1.
	/// </summary>
	private const float FullAlpha = 0.6f;
	private const float NoAlpha = 0.0f;
	
	private const float AlphaFadeSpeed = 1.0f;
	private const float AlphaFadeOutSpeed = 2.0f;

	private MenuTransitionMode _defaultTransitionMode;
	public Color HoverOffColor;
	public Color HoverOnColor;

	private float _alpha;
	private GUITexture _lastButtonHoveredOn;

	private readonly Vector3 OnScreenPosition = new Vector3(0.0f, 0f, 0.0f);
	private readonly Vector3 TransitionSlideUpOffScreenPosition = new Vector3(0.0f, -1.0f, 0.0f);

  /// <summary>
  /// Each key comes from AddButton; adding the same GUITexture twice makes Dictionary.Add throw.
  /// </summary>
  protected readonly Dictionary<GUITexture, ButtonSelectDelegate> _buttonDict = new Dictionary<GUITexture, ButtonSelectDelegate>();

	/// <summary>
	/// This is invoked only after an animated slide-up or fade close finishes, never on an instant
	/// close.
	/// </summary>
	public ButtonSelectDelegate OnMoveOffScreenComplete;

	/// <summary>
	/// When this is true, a release that fires no button calls the top or bottom delegate, chosen
	/// by which half of the screen was tapped.
	/// </summary>
	protected bool AllowTapInEachHalf;
	protected ButtonSelectDelegate TapInTopHalfButton;
	protected ButtonSelectDelegate TapInBottomHalfButton;

	private float Alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
			// The setter writes alpha into every active child GUITexture; GetComponentsInChildren
			// skips inactive objects by default.
			foreach (GUITexture gui in transform.GetComponentsInChildren<GUITexture>())
			{
				Color col = gui.color;
				col.a = _alpha;
				gui.color = col;
			}
		}
	}

  public void CloseMenu(MenuTransitionMode transitionMode)
  {
	  // Instant closes run even when the menu is already closed, so OnStart can hide a menu that
	  // was never opened. Animated closes return early if the menu is closed.
	  if (transitionMode != MenuTransitionMode.Instant && !IsOpen) return;

	  EnableInput(false);
    // Stopping coroutines prevents a half-finished open transition from re-enabling the menu after
    // this close.
    StopAllCoroutines();

    switch (transitionMode)
    {
      case MenuTransitionMode.Instant:
        TransitionInstantDisable();
        break;
      case MenuTransitionMode.SlideUp:
        StartCoroutine(TransitionSlideUpDisable());
        break;
      case MenuTransitionMode.SlideDown:
        // SlideDown has no motion, so the menu only loses input and is deregistered.
        break;
      case MenuTransitionMode.Fade:
        StartCoroutine(TransitionFadeInDisable());
        break;
    }

	  // The menu is deregistered immediately, before any animated transition finishes.
	  OnCloseMenu();
  }

  public void CloseMenu()
  {
    CloseMenu(_defaultTransitionMode);
  }

  private void TransitionInstantDisable()
  {
    // The menu moves to (0, -1, 0) off screen and this component is disabled.
    transform.position = TransitionSlideUpOffScreenPosition;
    enabled = false;
    HideElements();
  }

  private void HideElements()
  {
    foreach (Transform child in transform)
    {
      child.gameObject.SetActiveRecursively(false);
    }
  }

  private void ShowElements()
  {
    foreach (Transform child in transform)
    {
      child.gameObject.SetActiveRecursively(true);
    }
  }

  public void OpenMenu(MenuTransitionMode transitionMode)
  {
	  // Input is enabled at once, even while the open transition is still running.
	  EnableInput(true);
	  StopAllCoroutines();

		switch (transitionMode)
    {
      case MenuTransitionMode.Instant:
        TransitionInstantEnable();
        break;
      case MenuTransitionMode.SlideUp:
        StartCoroutine(TransitionSlideUpEnable());
        break;
      case MenuTransitionMode.SlideDown:
        break;
      case MenuTransitionMode.Fade:
        StartCoroutine(TransitionFadeInEnable());
        break;
    }

		OnOpenMenu();
  }

  public void OpenMenu()
  {
    OpenMenu(_defaultTransitionMode);
  }

  protected void ReplaceTexture(GUITexture gui, Texture texture)
  {
    gui.texture = texture;
  }

  /// <summary>
  /// The new texture takes the old one's place in this menu, so it shows and hides with the menu.
  /// </summary>
  protected void ReplaceGUITexture(GUITexture oldTexture, GUITexture newTexture)
  {
    newTexture.transform.parent = oldTexture.transform.parent;
    newTexture.transform.position = oldTexture.transform.position;
    oldTexture.enabled = false;
    newTexture.enabled = true;
  }

  private void TransitionInstantEnable()
  {
    transform.position = OnScreenPosition;
    enabled = true;
    ShowElements();
  }

  public override void OnStart()
  {
    InitializeMenu();
    SetHoverOffOnAllButtons();

		// Every menu therefore starts closed and off screen.
		CloseMenu(MenuTransitionMode.Instant);
  }

  protected abstract void InitializeMenu();

  protected void SetHoverOffOnAllButtons()
  {
    foreach (KeyValuePair<GUITexture, ButtonSelectDelegate> keyValue in _buttonDict)
    {
      SetHoverOff(keyValue.Key);
    }
  }
	
	protected GUITexture AddButton(string guiTextureName, ButtonSelectDelegate onSelect)
	{
		// FindChild matches child names under this transform. A missing name logs an error and
		// returns null to the caller.
		Transform t = transform.FindChild(guiTextureName);
		if (t == null)
		{
			Debug.LogError("Cannot Find: " + guiTextureName);
			return null;
		}

		GUITexture guiTexture = t.GetComponentInChildren<GUITexture>();
		if (guiTexture == null)
		{
			Debug.LogError("guiObject does not contain a GuiTexture component");
			return null;
		}

		// The GUITexture found may be on the child itself or on one of its descendants.
		_buttonDict.Add(guiTexture, onSelect);
		return guiTexture;
	}

	public void EnableInput(bool enableInput)
	{
		InputEnabled = enableInput;
	}

	public override void OnUpdate()
	{
		if (!InputEnabled || GameSettings.LoadingScreenIsActive) return;
		// Input is processed only if this menu may always take input, is the top menu, or the
		// parlour menu reports no focus stealing.
		if (!CanAlwaysHaveInput && !GameSettings.ParlourMenu.IsTopMenu(this) && GameSettings.ParlourMenu.MenuStealsFocus) return;

		HandleAndroidInput();
	}

	protected virtual void HandleAndroidInput() {}
	
	public override void OnFixedUpdate()
	{
	  if (!InputEnabled || GameSettings.LoadingScreenIsActive)
      return;
    if (!CanAlwaysHaveInput && !GameSettings.ParlourMenu.IsTopMenu(this) && GameSettings.ParlourMenu.MenuStealsFocus)
      return;

		// The last highlight is cleared while the finger is held, and CheckButtonPress reapplies
		// it to whatever is under the finger.
		if (InputManager.FingerIsDown)
		{
			SetHoverOff(_lastButtonHoveredOn);
		}

		// A release is detected the same way on both platforms. The held state comes from the
		// mouse button on desktop and from FingerIsDown on touch.
		if (!UnityHelper.IsTouchPlatform())
		{
			if (InputManager.FingerWasDown() && !InputManager.FingerIsDown)
			  CheckButtonPress(false);
			else if (Input.GetMouseButton(0))
				CheckButtonPress(true);
		}
		else
		{
			if (InputManager.FingerWasDown() && !InputManager.FingerIsDown)
				CheckButtonPress(false);
			else if (InputManager.FingerIsDown)
				CheckButtonPress(true);
		}
	}

	private static bool RectIntersection(Rect r1, Rect r2)
	{
		// Each axis overlaps when either rectangle's minimum lies within the other's range, and
		// touching edges count.
		bool xOverlap = (r1.xMin >= r2.xMin && r1.xMin <= r2.xMax) ||
			(r2.xMin >= r1.xMin && r2.xMin <= r1.xMax);

		if (!xOverlap)
			return false;

		bool yOverlap = (r1.yMin >= r2.yMin && r1.yMin <= r2.yMax) ||
			(r2.yMin >= r1.yMin && r2.yMin <= r1.yMax);

		return yOverlap;
	}

	private static bool DidPressGUI(GUIElement gui)
	{
	  Vector3 pos = InputManager.CurrentTouchPosition;
	  const int buffer = 25;
    const int left = buffer;
    const int bottom = buffer;
    const int right = buffer;
    const int top = buffer;
    // The press area extends 25 units on each side of the touch, so a touch at (100, 200) covers x
    // 75–125 and y 175–225.
    Rect pressRect = Rect.MinMaxRect(pos.x - left, pos.y - bottom, pos.x + right, pos.y + top);

    return gui != null && RectIntersection(gui.GetScreenRect(), pressRect);
	}

	private void CheckButtonPress(bool fingerDown)
	{
		// This flag ensures only the first hit button's delegate fires per release.
		bool pressed = false;
		foreach (KeyValuePair<GUITexture, ButtonSelectDelegate> keyValue in _buttonDict)
		{
			// Every button is reset to hover-off first, and only buttons under the finger are
			// re-highlighted.
			SetHoverOff(keyValue.Key);
			if (!DidPressGUI(keyValue.Key))
				continue;

			if (fingerDown)
			{
				SetHoverOn(keyValue.Key);
			}
			else
			{
				if (!pressed)
				{
					// Releases within 0.25 s of the last press, for example at 10.1 after 10.0,
					// return without invoking anything, including the half-screen taps.
					if (Time.time - LastMenuButtonPressTime < MinTimeBetweenButtonPresses)
          {
            return;
          }

					// The time is recorded even when the delegate is null. A later hit button in
					// the same loop then sees 0 s elapsed and returns.
					LastMenuButtonPressTime = Time.time;
          
					if (keyValue.Value != null)
          {
            pressed = true;
            keyValue.Value.Invoke();
          }
				}
			}
		}

		// The half-screen tap runs only on a release that fired no button.
		if (!fingerDown && !pressed && AllowTapInEachHalf)
		{
			if (InputManager.CurrentTouchPositionNormalized.y > 0.5f)
			{
				if (TapInTopHalfButton != null)
				{				
					TapInTopHalfButton.Invoke();
				}
			}
			else
			{
				if (TapInBottomHalfButton != null)
				{
					TapInBottomHalfButton.Invoke();
				}
			}
		}
	}

	private void SetHoverOff(GUITexture texture)
	{
		if (texture == null) return;
		texture.color = HoverOffColor;

	}

	private void SetHoverOn(GUITexture texture)
	{
		// The previously hovered button is un-highlighted before the new one is recorded.
		if (_lastButtonHoveredOn) SetHoverOff(_lastButtonHoveredOn);

		_lastButtonHoveredOn = texture;
		texture.color = HoverOnColor;
	}

	protected IEnumerator TransitionSlideUpDisable()
  {
    // The coroutine keeps running after the component is disabled, sliding the menu down at
    // MoveOnOffSpeed units per second. At speed 1 from y 0, this takes about one second.
    enabled = false;
    while (transform.position.y > -1.0f)
    {
      Vector3 pos = transform.position;
      pos.y -= MoveOnOffSpeed * Time.deltaTime;
      transform.position = pos;
      yield return null;
    }
    // The final step overshoots, so the position is snapped to exactly off screen before the
    // children are hidden.
    transform.position = TransitionSlideUpOffScreenPosition;
    HideElements();
    if (OnMoveOffScreenComplete != null)
      OnMoveOffScreenComplete.Invoke();
  }

  protected IEnumerator TransitionSlideUpEnable()
  {
    ShowElements();
    // Alpha is reset to 1 in case an earlier fade left the buttons transparent.
    Alpha = 1.0f;
    transform.position = TransitionSlideUpOffScreenPosition;

    while (transform.position.y < 0.0f)
    {
      Vector3 pos = transform.position;
      pos.y += MoveOnOffSpeed * Time.deltaTime;
      transform.position = pos;
      yield return null;
    }
    transform.position = OnScreenPosition;
    // Re-enabling happens only once the menu has arrived on screen.
    enabled = true;
  }

  protected IEnumerator TransitionFadeInDisable()
  {
    enabled = false;
    // Alpha fades at 2 per second from its current value, so from 0.6 the fade takes about 0.3 s.
    while (Alpha > NoAlpha)
    {
      Alpha -= AlphaFadeOutSpeed * Time.deltaTime;
      yield return null;
    }
    HideElements();
    if (OnMoveOffScreenComplete != null)
      OnMoveOffScreenComplete.Invoke();
  }

  protected IEnumerator TransitionFadeInEnable()
  {
    ShowElements();
    transform.position = OnScreenPosition;
    // The menu starts transparent at the on-screen position and rises at 1 per second to 0.6,
    // taking about 0.6 s.
    Alpha = NoAlpha;

    while (Alpha < FullAlpha)
    {
      Alpha += AlphaFadeSpeed * Time.deltaTime;
      yield return null;
    }
    // The last step can overshoot 0.6, so alpha is snapped back before the component is
    // re-enabled.
    Alpha = FullAlpha;
    enabled = true;
  }
}
