/*
 * Moves the single parlour camera between booth viewpoints and into and out of the selected game,
 * and decides which menus show at each stage. OnStart stores each booth's menu-camera pose and
 * destroys that camera, so every later move lerps the main camera between stored poses. A private
 * state value gates input: swipes and Escape work only at the booth select screen, and the enter,
 * exit and swipe coroutines set the state when they finish. ToggleMenu picks menus from that state
 * and the current game's GameState. Menus register through PushMenu and RemoveMenu, and any
 * focus-stealing menu blocks swipe input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParlourMenuManager : GameBehaviour
{
	/// <summary>
	/// Progress gained per second during a swipe between booths; at 2.0 a move takes about 0.5 s.
	/// </summary>
	const float QuickSwipeMoveSpeed = 2.0f;
	/// <summary>
	/// Progress gained per second when entering or leaving a game; at 0.7 the move takes about 1.43
	/// s.
	/// </summary>
	const float CameraTransitionIntoGameSpeed = 0.7f;
	/// <summary>
	/// Compared with the normalized horizontal touch delta; smaller movements do not start a swipe.
	/// </summary>
	const float QuickSwipeThreshold = 0.1f;
	/// <summary>
	/// Alpha the black overlay fades up to behind the game over screen.
	/// </summary>
	const float StrengthOfBlackOverlay = 0.3f;

	/// <summary>
	/// Set true only after the camera reaches the game, and false as soon as an exit begins.
	/// </summary>
	public static bool InGame { get; set; }
	
	public AboutPageMenu AboutPageMenu;
	public GameObject AchievementSuper;
	public InGameMenu CameraMenu;
	public AlwaysThereMenu CogMenu;
	/// <summary>
	/// Changes as soon as a swipe starts, before the camera arrives, while _currentCameraIndex
	/// changes only on arrival.
	/// </summary>
	[HideInInspector]
	public ParlourBooth CurrentBooth;
	public FloatingParlourMenu FloatingParlourMenu;
	public TicketMenu GameOverTicketMenu;
	public Camera GuiCamera0;
	public Camera GuiCamera1;
	public Camera GuiCamera2;
	public HighScoreTicketMenu HighScoreTicketMenu;
	public ParlourBooth[] ParlourBooths;
	public PauseMenu PauseMenuParent;
	public PrepareToPlayTicketMenu PrepareToPlayTicketMenuParent;
	public PrepareToPlayMenu PrepareToPlaymenu;
	public PrevNextMenu PrevNextMenu;
	public RecordsPageMenu RecordsPageMenu;
	public ResumeButtonMenu ResumeButtonMenu;
	public GameObject RoundSuper;

	/// <summary>
	/// Menus in push order; the last entry is the top menu for IsTopMenu.
	/// </summary>
	private readonly List<MenuBase> _activeMenus = new List<MenuBase>();
	private Camera _camera;
	/// <summary>
	/// Index into both ParlourBooths and _menuCameraTransforms; updated only by SetCurrentCamera.
	/// </summary>
	private int _currentCameraIndex;
	private TransformObj _currentCameraTransform;
	private ParlourCameraState _currentState;
	private bool _isInGameMenuTouch;
	private Transform _mainCameraTransform;
	/// <summary>
	/// Number of pushed menus with StealsFocus, decremented only when RemoveMenu actually removed
	/// the menu.
	/// </summary>
	private int _numMenuStealFocus;
	/// <summary>
	/// One stored pose per booth, in the same order as ParlourBooths.
	/// </summary>
	private TransformObj[] _menuCameraTransforms;
    
    /// <summary>
    /// Camera pose when a game is entered; TransitionOutOfGame returns the camera to it.
    /// </summary>
    private Vector3 _savedCamPosition;
    private Quaternion _savedCamRotation;

	public ParlourGame CurrentGame
	{
		get
		{
			// Resolves through _currentCameraIndex rather than CurrentBooth, so during a swipe it
			// still names the booth being left; a booth that is not a ParlourGame logs an error
			// and gives null.
			var currentGame = ParlourBooths[_currentCameraIndex] as ParlourGame;
			if (currentGame == null)
			{
				Debug.LogError("Invalid Game Selected");
				return null;
			}

			return currentGame;
		}
	}
	
	public bool MenuStealsFocus { get { return _numMenuStealFocus > 0; } }
	/// <summary>
	/// Swipes count as transitions too, so ToggleMenu ignores presses while the camera moves
	/// between booths.
	/// </summary>
	public bool InTransition { get { return _currentState == ParlourCameraState.TransitioningIn || _currentState == ParlourCameraState.TransitioningOut || _currentState == ParlourCameraState.SwipingLeft || _currentState == ParlourCameraState.SwipingRight; } }

	public override void OnStart()
	{
		GameSettings.ParlourMenu = this;
		_camera = GameSettings.GetCamera();
		_mainCameraTransform = _camera.transform;

		// With no booths, setup stops before any pose is stored or camera set.
		if (ParlourBooths.Length == 0)
		{
			Debug.LogError("Error: No Booths Assigned");
			return;
		}

		if (ParlourBooths[0].GetComponent<ParlourBooth>() == null)
		{
			Debug.LogError("Error: First Index Booth should always be a ParlourBooth (Menu)");
			return;
		}

		// Each booth camera serves only as a placed marker: its pose is wrapped in a TransformObj
		// and the camera object destroyed, leaving the main camera as the only one moved.
		_menuCameraTransforms = new TransformObj[ParlourBooths.Length];
		for (var i = 0; i < ParlourBooths.Length; i++)
		{
			var booth = ParlourBooths[i];
			_menuCameraTransforms[i] = new TransformObj(booth.MenuCamera.transform);
			Destroy(booth.MenuCamera.gameObject);
		}

		_currentCameraIndex = 0;
		// Snaps the main camera to booth 0 and sets the state to the booth select screen.
		SetCurrentCamera(_currentCameraIndex);

		// Instant so both menus are visible from the first frame.
		CogMenu.OpenMenu(MenuTransitionMode.Instant);
		FloatingParlourMenu.OpenMenu(MenuTransitionMode.Instant);
		SetToInitialBooth();
	}

	public void DisplayAchievementSuper()
	{
		AchievementSuper.animation.Play();
	}

	public void DisplayRoundSuper(Material mat = null)
	{
		// A null material keeps the renderer's current material.
		if (mat != null)
		{
			RoundSuper.renderer.material = mat;
		}
		RoundSuper.animation.Play();
	}

	void SetToInitialBooth()
	{
		CurrentBooth = ParlourBooths[0];
		if (CurrentBooth == null)
		{
			Debug.LogError("ParlourBooths[0] is null. No valid games");
			return;
		}

		UpdateOtherMenuStates();
	}

	void UpdateOtherMenuStates()
	{
		UpdateSelectedGameLogo();
		UpdateLeftRightArrows();
	}

	/// <summary>
	/// Hides an arrow when there is no neighbour; at booth 0 the left arrow is hidden, at the last
	/// booth the right.
	/// </summary>
	void UpdateLeftRightArrows()
	{
		FloatingParlourMenu.DisplayLeftArrow(GetCameraLeftIndex() != -1);
		FloatingParlourMenu.DisplayRightArrow(GetCameraRightIndex() != -1);
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		if (GameSettings.LoadingScreenIsActive)
			return;

		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;

		// MenuStealsFocus alone implies the list is non-empty, since the count grows only on push.
		if (MenuIsOpen() && MenuStealsFocus)
			return;

		HandleAndroidSpecificMenuButtons();
	}

	public override void OnFixedUpdate()
	{
		if (GameSettings.LoadingScreenIsActive)
			return;

		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;

		if (MenuIsOpen() && MenuStealsFocus)
			return;

		// Swipes are polled every physics step while a finger is down; once one starts the state
		// changes, so later steps are ignored until arrival.
		if (!InputManager.FingerIsDown)
			return;

		HandleSwipe(InputManager.CurrentTouchDeltaNormalized.x);
	}

	void HandleAndroidSpecificMenuButtons()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void HandleSwipe(float touchDeltaX)
	{
		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;

		if (Mathf.Abs(touchDeltaX) < float.Epsilon)
			return;

		// Direction is inverted: a delta of -0.25 moves to the right booth, +0.25 to the left;
		// 0.05 either way is below the threshold and does nothing.
		if (touchDeltaX < -QuickSwipeThreshold)
		{
			DoSwipeMoveToRight();
			return;
		}

		if (touchDeltaX > QuickSwipeThreshold)
		{
			DoSwipeMoveToLeft();
			return;
		}
	}
	
	public void DoSwipeMoveToLeft()
	{
		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;
		if (GetCameraLeftIndex() == -1)
			return;
		// Setting the state before starting the coroutine blocks a second swipe from starting
		// mid-move.
		_currentState = ParlourCameraState.SwipingLeft;
		StartCoroutine(MoveCameraTowardsTransform(GetCameraLeftIndex()));
	}

	public void DoSwipeMoveToRight()
	{
		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;

		if (GetCameraRightIndex() == -1)
			return;
		_currentState = ParlourCameraState.SwipingRight;
		StartCoroutine(MoveCameraTowardsTransform(GetCameraRightIndex()));
	}

	/// <summary>
	/// Logo and hints switch at once, but UpdateLeftRightArrows here still reads the old index; the
	/// arrows become correct when SetCurrentCamera runs on arrival.
	/// </summary>
	IEnumerator MoveCameraTowardsTransform(int cameraTransformIndex)
	{
		CurrentBooth = ParlourBooths[cameraTransformIndex];
		UpdateOtherMenuStates();

		var cam = _menuCameraTransforms[cameraTransformIndex];
		if (cam == null)
		{
			Debug.LogError("Cameras[camIndex] is null");
			yield break;
		}

		var amount = 0f;
		var initialPosition = _mainCameraTransform.position;
		var initialRotation = _mainCameraTransform.rotation;
		var targetPosition = cam.Position;
		var targetRotation = cam.Rotation;

		while (true)
		{
			// Linear progress; at 60 frames per second each frame adds about 0.033, so arrival
			// takes about 30 frames.
			amount += QuickSwipeMoveSpeed * Time.deltaTime;
			if (amount >= 1.0f)
			{
				// The last step snaps to the exact stored pose instead of lerping, then resets the
				// state to the booth select screen.
				SetCurrentCamera(cameraTransformIndex);
				yield break;
			}
			
			// Lerps from the pose captured at the start, not from the previous frame.
			_mainCameraTransform.position = Vector3.Lerp(initialPosition, targetPosition, amount);
			_mainCameraTransform.rotation = Quaternion.Lerp(initialRotation, targetRotation, amount);
			yield return null;
		}
	}

	void UpdateSelectedGameLogo()
	{
		var game = CurrentBooth as ParlourGame;
		// A booth that is not a game keeps the previous logo and hints.
		if (game != null)
		{
			FloatingParlourMenu.SetLogo(game.GameLogo);
			PrepareToPlaymenu.SetHints(game.GameHints);
			GUIScreenParent.GetInstance().Hints.texture = game.GameHints;
		}
	}

	public void EnterSelectedGame()
	{
		if (_currentState != ParlourCameraState.AtBoothSelectScreen)
			return;
		// Set before the coroutine so repeated presses during the move are refused.
		_currentState = ParlourCameraState.TransitioningIn;
		FloatingParlourMenu.CloseMenu(MenuTransitionMode.Fade);
		StartCoroutine(TransitionIntoGame());
	}

	IEnumerator TransitionIntoGame()
	{
        _savedCamPosition = _mainCameraTransform.transform.position;
        _savedCamRotation = _mainCameraTransform.transform.rotation;

		// Target pose is read once; the camera goes to the game's current gameplay view.
		var targetCameraTransform = CurrentGame.GetCurrentGameplayCameraTransform();
		var amount = 0f;

		while (true)
		{
			amount += CameraTransitionIntoGameSpeed * Time.deltaTime;
			if (amount >= 1.0f)
			{
				_mainCameraTransform.position = targetCameraTransform.Position;
				_mainCameraTransform.rotation = targetCameraTransform.Rotation;
				break;
			}

			// Progress is eased through MathHelper.HermiteValue before both lerps.
			var hermiteAmount = MathHelper.HermiteValue(amount);
			_mainCameraTransform.position = Vector3.Lerp(_savedCamPosition, targetCameraTransform.Position, hermiteAmount);
			_mainCameraTransform.rotation = Quaternion.Lerp(_savedCamRotation, targetCameraTransform.Rotation, hermiteAmount);
			yield return null;
		}

		// Game state is published only once the camera has arrived, and the InGame state is set
		// last, so exit, restart and pause are refused until then.
		InGame = true;

		GameSettings.CurrentGame = CurrentGame;
		DisableOtherParlorGames();
		
		PrepareToPlaymenu.OpenMenu(MenuTransitionMode.Fade);
		_currentState = ParlourCameraState.InGame;
	}

	IEnumerator TransitionOutOfGame()
	{
		// Starts from wherever the camera is now, which may be a different gameplay view from the
		// one entered.
		var initialCamPos = GameSettings.GetCamera().transform.position;
		var initialCamRotation = GameSettings.GetCamera().transform.rotation;

		var amount = 0f;
		while (true)
		{
			amount += CameraTransitionIntoGameSpeed * Time.deltaTime;
			if (amount >= 1.0f)
			{
				_mainCameraTransform.position = _savedCamPosition;
				_mainCameraTransform.rotation = _savedCamRotation;
				break;
			}

			var hermiteAmount = MathHelper.HermiteValue(amount);
			_mainCameraTransform.position = Vector3.Lerp(initialCamPos, _savedCamPosition, hermiteAmount);
			_mainCameraTransform.rotation = Quaternion.Lerp(initialCamRotation, _savedCamRotation, hermiteAmount);
			yield return null;
		}

		FloatingParlourMenu.OpenMenu(MenuTransitionMode.Fade);
		// Reopens swipe input; the booth index never changed, so the saved pose is that booth's
		// view.
		_currentState = ParlourCameraState.AtBoothSelectScreen;
	}

	void DisableOtherParlorGames()
	{
		foreach (var booth in ParlourBooths)
		{
			if (booth == CurrentGame)
			{
				continue;
			}
			// Deactivates the whole hierarchy of every other booth while a game is played.
			booth.gameObject.SetActiveRecursively(false);

		}
	}

	void EnableOtherParlorGames()
	{
		foreach (var booth in ParlourBooths)
		{
			if (booth == CurrentGame)
			{
				continue;
			}
			// Runs on exit before the camera moves back, so the other booths are visible during
			// the return.
			booth.gameObject.SetActiveRecursively(true);
		}
	}

	public void RestartGame()
	{
		if (_currentState != ParlourCameraState.InGame)
		{
			Debug.LogWarning("Attempting to Exit game when we are not in one");
			return;
		}

		// Reset then activate, so play restarts without going back through the prepare-to-play
		// menu.
		CurrentGame.ResetGame();
		CurrentGame.ActivateGame();
		ResumeButtonMenu.CloseMenu();
		HighScoreTicketMenu.CloseMenu();
	}

	public void DisableGameOverMenu()
	{
		// Returns early when no game over screen is showing, so the overlay fade and cog reopening
		// happen once per game over.
		if (!GUIScreenParent.GetInstance().GameOver.enabled)
		{
			return;
		}

		GUIScreenParent.GetInstance().GameOver.enabled = false;
		DisableBlackOverlay();
		CogMenu.OpenMenu();
	}

	public void ExitCurrentGame(bool resetGameOnExit)
	{
		if (_currentState != ParlourCameraState.InGame)
		{
			Debug.LogWarning("Attempting to Exit game when we are not in one");
			return;
		}

		// Set first so a second exit call is refused while the camera moves back.
		_currentState = ParlourCameraState.TransitioningOut;
        InGame = false;
		CogMenu.SetCogTexture();

		if (resetGameOnExit)
		{
			CurrentGame.ResetGame();
		}

		// CurrentGame still resolves through the unchanged booth index, so DeactivateGame below
		// works after the global is cleared.
		GameSettings.CurrentGame = null;

		CurrentGame.DeactivateGame();
		ResumeButtonMenu.CloseMenu();
		HighScoreTicketMenu.CloseMenu();
		GameSettings.SoundManager.FadeInMusic(MenuSoundParent.Instance.MusicAmbient);
		EnableOtherParlorGames();
		StartCoroutine(TransitionOutOfGame());
	}

	public void TogglePauseOnCurrentGame()
	{
		if (_currentState != ParlourCameraState.InGame)
		{
			Debug.LogWarning("Attempting to Pause game when we are not in one");
			return;
		}

		// Unpausing closes every pause-related menu and hides the hints.
		if (CurrentGame.Paused)
		{
			CurrentGame.ResumeGame();
			
			PauseMenuParent.CloseMenu();
			GameOverTicketMenu.CloseMenu();
			ResumeButtonMenu.CloseMenu();
			CameraMenu.CloseMenu();
			GUIScreenParent.GetInstance().Hints.enabled = false;
		}
		else
		{
			// A game that is over shows the game over ticket instead of the pause menu and hints.
			if (CurrentGame.GameState != ParlorGameState.GameOver)
			{
				GUIScreenParent.GetInstance().Hints.enabled = true;
				PauseMenuParent.OpenMenu();
			}
			else
			{
				GameOverTicketMenu.OpenMenu();
			}

			CurrentGame.PauseGame();
		}
	}

	int GetCameraRightIndex()
	{
		var rightIndex = _currentCameraIndex + 1;
		// With 3 booths at index 2, 3 is out of range and -1 means no right neighbour.
		if (rightIndex >= _menuCameraTransforms.Length)
		{
			rightIndex = -1;
		}
		return rightIndex;
	}

	int GetCameraLeftIndex()
	{
		var leftIndex = _currentCameraIndex - 1;
		if (leftIndex < 0)
		{
			leftIndex = -1;
		}
		return leftIndex;
	}

	/// <summary>
	/// Used at startup and at the end of every swipe; snaps to the stored pose and reopens booth
	/// select input.
	/// </summary>
	void SetCurrentCamera(int targetIndex)
	{
		_currentCameraIndex = targetIndex;
		_currentCameraTransform = _menuCameraTransforms[_currentCameraIndex];
		_mainCameraTransform.position = _currentCameraTransform.Position;
		_mainCameraTransform.rotation = _currentCameraTransform.Rotation;
		_currentState = ParlourCameraState.AtBoothSelectScreen;
		UpdateLeftRightArrows();
	}

	public void SelectNextCamera()
	{
		CurrentGame.SelectNextCamera();
	}

	bool MenuIsOpen()
	{
		return _activeMenus.Count > 0;
	}

	/// <summary>
	/// Disables input on every other active menu while a full-screen texture shows and restores it
	/// when display is false; the calling menu keeps its input.
	/// </summary>
	public void OnDisplayFullScreenMenuTexture(MenuBase menu, bool display){
		foreach(var active in _activeMenus){
			if (active == menu)
				continue;

			active.InputEnabled = !display;
		}
	}

	public void PushMenu(MenuBase menu)
	{
		// Duplicates are allowed; List.Remove drops only the first match, so a menu pushed twice
		// needs two removes.
		_activeMenus.Add(menu);
		if (menu.StealsFocus)
		{
			_numMenuStealFocus++;
		}
	}

	public void RemoveMenu(MenuBase menu)
	{
		// Removing a menu that is not registered changes nothing, including the focus count.
		if (!_activeMenus.Remove(menu))
			return;

		if (menu.StealsFocus)
		{
			_numMenuStealFocus--;
		}
	}

	public void ToggleMenu()
	{
		if (InTransition) 
			return;

		// The resume button shows during play or idle, the high-score ticket after a game over.
		if (CurrentGame.GameState != ParlorGameState.GameOver){
			ResumeButtonMenu.ToggleDisplay();
		}else{
			HighScoreTicketMenu.ToggleDisplay();
		}

		if (_currentState == ParlourCameraState.AtBoothSelectScreen)
		{
			PrepareToPlayTicketMenuParent.ToggleDisplay();
		}
		else if (_currentState == ParlourCameraState.InGame)
		{
			// The camera choice menu opens only for games with more than one camera.
			if (CameraMenu.IsOpen)
			{
				CameraMenu.CloseMenu();
			}
			else if (CurrentGame.NumCameras > 1){
				CameraMenu.OpenMenu();
			}

			// Before play starts, the prepare-to-play menu and its ticket menu swap in together;
			// during play the press pauses or resumes.
			if (CurrentGame.GameState == ParlorGameState.Idle)
			{
				if (PrepareToPlaymenu.IsOpen)
				{
					PrepareToPlaymenu.CloseMenu();
					PrepareToPlayTicketMenuParent.ToggleDisplay();
				}
				else
				{
					PrepareToPlaymenu.OpenMenu();
				    PrepareToPlayTicketMenuParent.ToggleDisplay();
				}
			}
			else
			{
				TogglePauseOnCurrentGame();
			}
		}

		// While either ticket-style menu is open the cog is hidden and ignores input; otherwise it
		// shows a pause icon during active play and the cog icon elsewhere.
		if (PrepareToPlayTicketMenuParent.IsOpen || PauseMenuParent.IsOpen)
		{
		    CogMenu.InputEnabled = false;
            CogMenu.Hide();
        }
		else
		{
            CogMenu.InputEnabled = true;
            if (_currentState == ParlourCameraState.InGame && CurrentGame.GameState != ParlorGameState.Idle)
            {
                CogMenu.SetPauseTexture();
            }
            else
            {
                CogMenu.SetCogTexture();
            }
		}
	}

	public bool IsTopMenu(MenuBase menuSystem)
	{
		return _activeMenus.Count > 0 && _activeMenus[_activeMenus.Count - 1] == menuSystem;
	}

	public void OnGameOver()
	{
		CogMenu.CloseMenu();

		// Both run after 2 s: the game over screen fades in and ToggleMenu pauses the game, which
		// opens the game over ticket.
		GLTimer.CreateTimer(gameObject, DisplayGameOverScreen, 2.0f);
		GLTimer.CreateTimer(gameObject, ToggleMenu, 2.0f);
	}

	void DisplayGameOverScreen()
	{
		var gui = GUIScreenParent.GetInstance().GameOver;
		gui.enabled = true;

		var color= gui.color;
		// Starting from zero alpha makes the screen fade in from transparent to fully opaque.
		color.a = 0.0f;
		gui.color = color;

		EnableBlackOverlay();
		StartCoroutine(FadeInGUIImpl(gui, 1.0f));
	}

	public void EnableBlackOverlay()
	{
		var gui = GUIScreenParent.GetInstance().BlackOverlay;
		StartCoroutine(FadeInGUIImpl(gui, StrengthOfBlackOverlay)); 
	}

	public void DisableBlackOverlay()
	{
		var gui = GUIScreenParent.GetInstance().BlackOverlay;
		StartCoroutine(FadeOutGUIImpl(gui));
	}

	public IEnumerator FadeOutGUIImpl(GUITexture gui)
	{
		while(gui.color.a > 0.0f){
			var color = gui.color;
			// Alpha drops by 1 per second, so the 0.3 overlay clears in about 0.3 s.
			color.a -= 1.0f * Time.deltaTime;
			gui.color = color;
			yield return null; 
		}

		var finalcolor= gui.color;
		// The last step can overshoot below zero, so alpha is clamped to exactly 0 before the
		// texture is disabled.
		finalcolor.a = 0.0f;
		gui.color = finalcolor;
		gui.enabled = false;
	}

	public static IEnumerator FadeInGUIImpl(GUITexture gui, float targetAlpha)
	{
		gui.enabled = true;
		// Alpha rises by 1 per second until it reaches the target; if already at or above it, the
		// loop is skipped.
		while(gui.color.a < targetAlpha){
			var color = gui.color;
			color.a += 1.0f * Time.deltaTime;
			gui.color = color;
			yield return null; 
		}

		var finalcolor= gui.color;
		// Clamps the overshoot, and also lowers any alpha that started above the target.
		finalcolor.a = targetAlpha;
		gui.color = finalcolor;
	}

	public void OnActivateGame()
	{
		// Called from PrepareToPlayMenu once play begins, switching the cog to its pause icon.
		CogMenu.SetPauseTexture();
	}

    public void OnPressContinue()
    {
        // Used by ResumeButtonMenu's button and keys.
        ToggleMenu();
    }

	/// <summary>
	/// Both swiping states and both transitioning states count as InTransition.
	/// </summary>
	enum ParlourCameraState{
		AtBoothSelectScreen = 0,
		SwipingLeft = 1,
		SwipingRight = 2,
		TransitioningIn = 3,
		TransitioningOut = 4,
		InGame = 5
	}
}
