using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class TicketMenu : MenuBase
{
    // GameObjects
    public GameObject ArrowPrefab;
    public Material[] ButtonMaterials;
    public bool ReverseMoveDirection;
    public GameObject TicketPrefab;
    public GameObject TicketWithMaskPrefab;

    // exclusively used for iostouch input
    public Camera TouchCamera;
    public Collider TouchCollider;
    public Collider TouchSelectCollider;
    private const float MaximumAllowedOverstep = 20f;
    private const float AutoMoveSpeed = 200f;
    private const float DistNeededToMoveOffscreen = 1.3f;
    private const float FastMoveSpeedMultiplier = 3;
    private const float DragSpeed = 150;

    /**
     * This dict must be added to when making a child and must HAVE THE SAME ORDER AS THE BUTTON PREFAB BAR
     * otherwise you are gong to have a bad time. If feel like there is a better way to do this,
     * I just dont know how.
     */

    protected readonly List<ButtonSelectDelegateAlt> ButtonDict = new List<ButtonSelectDelegateAlt>();
    private bool _cogMenuWasOpen;
    private bool _currentTouchIsPotentialTap = true;
    private int _currentElement;
    private GUITexture _currentGuiObject;
    private float _currentTouchDeltaAccum;
    private bool _displayingGUI;
    private float _distBetweenElements;

    // values that will be set to all non-set on awake, access through properties
    private float _distMoved;
    private bool _fingerWasDown;
    private bool _guiCamera2WasEnabled;
    private Vector3 _initialPosition;
    private Vector3 _lastTouchPosition;
    private Vector3 _moveDir;
    private Vector3 _newTouchPosition;
    private int _numButtons;
    private int _numElements;
    private Vector3 _oldTouchPosition;
    private bool _testIsFastSwipe;
    private bool _testIsRightToLeftSwipe;
    private float _ticketWidth;
    private Vector3 _touchOffset;
    private Transform _transform;

    /// <summary>
    /// Only the transitions true to false and false to true do work; setting the same value again
    /// only reassigns the field. _currentGuiObject must be set before switching to true.
    /// </summary>
    public bool DisplayingGUI
    {
        // so when this value is returned true, you can only open the GUI you set to this value to true
        // otherwise it does nothing.
        get { return _displayingGUI; }
        set
        {
            if (_displayingGUI && !value) // true -> false
            {
                _currentGuiObject.enabled = false;

                // Restores the cog menu only if opening this GUI was what closed it.
                if (_cogMenuWasOpen)
                {
                    GameSettings.ParlourMenu.CogMenu.OpenMenu(MenuTransitionMode.Fade);
                }

                foreach (var gui in _currentGuiObject.GetComponentsInChildren<GUIText>())
                {
                    gui.enabled = false;
                }

                GameSettings.ParlourMenu.OnDisplayFullScreenMenuTexture(this, false);
            }
            else if (!_displayingGUI && value) // false -> true
            {
                // Remember whether the cog menu was open so closing the GUI can put it back.
                if (GameSettings.ParlourMenu.CogMenu.IsOpen)
                {
                    _cogMenuWasOpen = true;
                    GameSettings.ParlourMenu.CogMenu.CloseMenu(MenuTransitionMode.Instant);
                }
                else
                {
                    _cogMenuWasOpen = false;
                } 

                foreach (var gui in _currentGuiObject.GetComponentsInChildren<GUIText>())
                {
                    gui.enabled = true;
                }

                GameSettings.ParlourMenu.OnDisplayFullScreenMenuTexture(this, true);
            }

            _displayingGUI = value;
        }
    }

    protected abstract void InitializeMenu();

    public override void OnStart()
    {
        // set cached references
        _transform = transform;

        // Ticket spacing equals the prefab's x scale, so every ticket sits exactly one width apart
        // along _moveDir.
        _ticketWidth = TicketPrefab.transform.localScale.x;
        _distBetweenElements = _ticketWidth;

        _moveDir = -_transform.right;

        if (ReverseMoveDirection)
        {
            _moveDir = -_moveDir;
        }

        // Subclasses add their buttons here; ButtonDict order must match the order buttons are
        // added, since a tap indexes it by ticket position.
        InitializeMenu();

        // wow talk about an undo. seriously though, there are going to be some blank buttons,
        // just to ensure players can always get back to where they wanted to go.
        AddBlankTicket(false);

        _initialPosition = _transform.position;
        // Counted after all tickets are added, so _numElements includes the blank ticket and any
        // later children only if added before this line.
        _numElements = _transform.childCount;

        _currentElement = 0; // the first one we are going to see

        if (_numButtons > 2) // I know that is a weird validation but useful to keep track for now
        {
            AddArrow();
        }

        // Starts closed and hidden; the instant close also parks the strip offscreen.
        CloseMenu(true);
    }

    public void ToggleDisplay()
    {
        if (IsOpen)
        {
            CloseMenu();
        }
        else
        {
            OpenMenu();
        }
    }

    public void CloseMenu(bool instant = false)
    {
        // Disabling below makes a second call in the same frame a no-op.
        if (!enabled) // could be entered multiple times in one frame via closemenu and the coroutine ending. 
        {
            return;
        }

        if (GameSettings.ParlourMenu != null)
        {
            GameSettings.ParlourMenu.DisableBlackOverlay();
        }
        // Input stays off until a move coroutine finishes and re-enables it.
        InputEnabled = false;

        // Stops any open or snap movement so it cannot fight the close animation.
        StopAllCoroutines();

        _distMoved = 0;
        _currentElement = 0;
        _fingerWasDown = false;

        enabled = false;

        if (instant)
        {
            // Offscreen is 1.3 ticket widths along _moveDir from the resting position; e.g. a
            // ticket width of 10 puts the strip 13 units away.
            _transform.position = _initialPosition + _moveDir * _ticketWidth * DistNeededToMoveOffscreen;
            gameObject.SetActiveRecursively(false);

            if (GameSettings.ParlourMenu != null)
            {
                GameSettings.ParlourMenu.GuiCamera0.enabled = true;
            }

            OnCloseComplete();
        }
        else
        {
            StartCoroutine(MoveOffScreenAndClose());
        }

        if (!instant)
        {
            PlaySound(MenuSoundParent.Instance.TicketMenu);
        }

        OnCloseMenu();

        // Persists any volume changes made while the menu was open.
        UserSettings.Save();
    }

    private IEnumerator MoveOffScreenAndClose()
    {
        var targetPos = _initialPosition + _moveDir * _ticketWidth * DistNeededToMoveOffscreen;

        // move offscreen
        yield return StartCoroutine(DoMoveToPosition(targetPos, true));

        // Deactivated only after the slide finishes, so the strip is visible while it moves out.
        gameObject.SetActiveRecursively(false);

        if (GameSettings.ParlourMenu != null)
        {
            GameSettings.ParlourMenu.GuiCamera0.enabled = true;
        }

        OnCloseComplete();
    }

    /// <summary>
    /// This method may be overridden to add custom functionality to the close menu
    /// </summary>
    protected virtual void OnCloseComplete()
    {
    }

    /// <summary>
    /// Open the ticket menu
    /// </summary>
    public void OpenMenu()
    {
        GameSettings.ParlourMenu.EnableBlackOverlay();
        InputEnabled = false;

        StopAllCoroutines();

        enabled = true;
        gameObject.SetActiveRecursively(true);
        // Starts the slide in from offscreen; input is enabled when that slide ends.
        SetToOffscreenPosition();

        GameSettings.ParlourMenu.GuiCamera0.enabled = false;

        UpdateMenuValues();

        PlaySound(MenuSoundParent.Instance.TicketMenu);


        OnOpenMenu();
    }

    /// <summary>
    /// This method may be overridden to add custom functionality to the open menu
    /// or to update GUITextures on open.
    /// </summary>
    protected virtual void UpdateMenuValues()
    {
    }

    /// <summary>
    /// Setup the tickets to move in
    /// </summary>
    private void SetToOffscreenPosition()
    {
        _transform.position = _initialPosition + _moveDir * _ticketWidth * DistNeededToMoveOffscreen;
        _distMoved = 0;
        _currentElement = 0;
        _fingerWasDown = false;

        StartCoroutine(DoMoveToPosition(_initialPosition));
    }

    /// <summary>
    /// Set up IOS Input (due to new input passthrough on update)
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();

        if (!InputEnabled)
        {
            return;
        }

        // Touch dragging is handled in OnFixedUpdate; this is only a hook for subclasses.
        HandleAndroidInput();
    }

    protected virtual void HandleAndroidInput()
    {
    }

    /// <summary>
    /// Handle if the touch position is within the touch colliders.
    /// </summary>
    public override void OnFixedUpdate()
    {
        // remember, these two getters should always be called even if DisplayingGUI is true.
        _newTouchPosition = Input.mousePosition;

        // don't do anything if the input is disabled.
        if (!InputEnabled)
        {
            return;
        }

        var fingerIsDownValid = true;

        if (!InputManager.FingerIsDown)
        {
            fingerIsDownValid = false;
        }
        else if (!DisplayingGUI)
        {
            // A touch counts only if it starts on the select collider; one landing on the wider
            // TouchCollider still drags but can never be a tap.
            Ray ray = TouchCamera.ScreenPointToRay(InputManager.CurrentTouchPosition);
            RaycastHit hit;
            fingerIsDownValid = TouchSelectCollider.Raycast(ray, out hit, Mathf.Infinity);

            // if we see it is valid on the touch collider, but was not selected, it must
            // have started outside of the touch colliders.
            if (!fingerIsDownValid)
            {
                if (TouchCollider.Raycast(ray, out hit, Mathf.Infinity))
                {
                    fingerIsDownValid = true;
                    _currentTouchIsPotentialTap = false;
                }
            }
        }

        if (!fingerIsDownValid)
        {
            // Finger released this step: either fire a tap or snap after a drag.
            if (_fingerWasDown)
            {
                if (_currentTouchIsPotentialTap)
                {
                    DoTap();
                    // A tap snaps back to the ticket it pressed, whatever the last swipe was.
                    _testIsFastSwipe = false;
                }
                else
                {
                    // dont snap to next ticket if we are currently displaying gui
                    if (DisplayingGUI)
                    {
                        return;
                    }
                }

                // used to determine snap behaviour (button picked, go to the ticket in the opposite direction, etc)
                if (!_currentTouchIsPotentialTap)
                {
                    Vector3 swipe = _newTouchPosition - _oldTouchPosition;
                    // A release moving more than 5 pixels since the last drag step counts as a
                    // fast swipe and snaps one ticket in the swipe direction.
                    _testIsFastSwipe = Mathf.Abs(swipe.x) > 5; 
                    _testIsRightToLeftSwipe = swipe.x < 0;
                }
                                
                SnapToClosest();
                _currentTouchDeltaAccum = 0;
            }

            _fingerWasDown = false;
            _currentTouchIsPotentialTap = true;
            return;
        }

        // A finger on the strip cancels any running slide so the drag takes over.
        StopAllCoroutines();
        _fingerWasDown = true;

        if (Mathf.Abs(InputManager.CurrentTouchDeltaNormalized.x) < float.Epsilon)
        {
            return;
        }

        if (DisplayingGUI)
        {
            return;
        }

        if (_currentTouchIsPotentialTap)
        {
            _currentTouchDeltaAccum += InputManager.CurrentTouchDelta.x;
            // Once the finger has moved 10.5 pixels in total horizontally, the touch becomes a
            // drag and will not tap on release.
            if (Mathf.Abs(_currentTouchDeltaAccum) >= 10.5f)
            {
                _currentTouchIsPotentialTap = false;
            }
        }

        var dist = InputManager.CurrentTouchDeltaNormalized.x * DragSpeed;
        // The drag range runs from +20 down to minus (numElements - 2) widths minus 20; e.g. 5
        // elements of width 10 allows -50 to +20.
        float overstepDist = _distBetweenElements * (_numElements - 2) + MaximumAllowedOverstep;

        overstepDist *= -1;

        if (ReverseMoveDirection)
        {
            dist *= -1;
        }

        // Clamps the step so accumulated travel stays within that range.
        if (_distMoved + dist > MaximumAllowedOverstep)
        {
            dist = MaximumAllowedOverstep - _distMoved;
        }
        else if (_distMoved + dist < overstepDist)
        {
            dist = overstepDist - _distMoved;
        }

        _distMoved += dist;

        _transform.position += _moveDir * dist;

        _oldTouchPosition = _newTouchPosition;
    }

    private void DoTap()
    {
        if (DisplayingGUI)
        {
            return;
        }

        // Debounces taps across all menus using the shared last-press time.
        if (Time.time - LastMenuButtonPressTime < MinTimeBetweenButtonPresses)
        {
            return;
        }
        LastMenuButtonPressTime = Time.time;

        // Blank tickets and the arrow have no delegate, so their indexes fall outside ButtonDict.
        if (_currentElement < 0 || _currentElement >= ButtonDict.Count)
        {
            Debug.LogError("_currentElement is invalid.");
            return;
        }

        // Taps on the rightmost quarter of the screen select the alternate function, such as
        // volume up.
        var altFunction = (InputManager.CurrentTouchPositionNormalized.x > 0.75f);

        ButtonDict[_currentElement](altFunction);
    }

    private void SnapToClosest()
    {
        // Travel toward later tickets, along -_moveDir; an overstep before the first ticket counts
        // as none.
        float distNotCurrent = Mathf.Max(0, Vector3.Dot(_transform.position - _initialPosition, -_moveDir));

        // e.g. a distance of 27 with spacing 10 gives element 2 and a remainder of 7, which rounds
        // up to 3 on a slow release.
        _currentElement = Mathf.FloorToInt(distNotCurrent/_distBetweenElements);

        var currentElementRealDist = distNotCurrent % _distBetweenElements;

        if (_testIsFastSwipe)
        {
            if (_testIsRightToLeftSwipe) _currentElement++;
        }
        else
        {
            if (currentElementRealDist > _distBetweenElements/2) _currentElement++;
        }

        // Never settle on the trailing blank ticket.
        if (_currentElement == _numElements - 1)
        {
            _currentElement--;
        }

        var targetPos = _initialPosition + -_moveDir*(_currentElement)*_distBetweenElements;

        StartCoroutine(DoMoveToPosition(targetPos));
    }

    private IEnumerator DoMoveToPosition(Vector3 targetPos, bool doFastMove = false)
    {
        var amount = 0f;
        var dist = Vector3.Distance(_transform.position, targetPos);

        // Already in place: returns without touching input state, so the caller's InputEnabled is
        // left unchanged.
        if (Mathf.Approximately(dist, 0))
        {
            yield break;
        }

        _currentTouchIsPotentialTap = false;
        
        var startPosition = _transform.position;

        while (amount < 1f)
        {
            // A normal move runs at about 200 units per second whatever the distance; a fast move
            // always takes a third of a second.
            amount += Time.deltaTime * (doFastMove ? FastMoveSpeedMultiplier : AutoMoveSpeed/dist);
            _transform.position = Vector3.Lerp(startPosition, targetPos, amount);

            yield return null;
        }

        // Stored as a negative distance to match the drag convention, where travel toward later
        // tickets is negative.
        _distMoved = -Vector3.Distance(_transform.position, _initialPosition);
        _currentTouchIsPotentialTap = true;
        // Any completed move, including open and snap, is what turns input back on.
        InputEnabled = true;
    }

    //////// To be used by the children of this class//////////

    /// <summary>
    /// Adds a button to the ticket menu
    /// </summary>
    /// <param name="materialName">the name of the material to apply to this button</param>
    /// <param name="onSelect">The function that will be called when this button is selected</param>
    /// <param name="useMask">Use the mask prefab to show maxed out numbers, like volume or wavechange.</param>
    /// <returns></returns>
    protected GameObject AddButton(string materialName, ButtonSelectDelegateAlt onSelect, bool useMask = false)
    {
        // make material
        var material =
            ButtonMaterials.FirstOrDefault(
                buttonMaterial => buttonMaterial != null && buttonMaterial.name.Equals(materialName));

        // Returns null without adding a delegate, so the tickets after it shift against
        // ButtonDict.
        if (material == null)
        {
            Debug.LogError("Can not find Material: " + materialName + " in ButtonMaterials");
            return null;
        }

        GameObject button = AddBlankTicket(useMask);
        Renderer renderer = button.GetComponentInChildren<Renderer>();
        var materials = renderer.materials;
        // The ticket prefab's renderer must have at least two materials; slot 1 holds the button
        // face.
        materials[1] = material;
        renderer.materials = materials;

        button.name = material.name;

        _numButtons++;

        // add delegate to correct button
        ButtonDict.Add(onSelect);

        return button;
    }


    private void AddArrow()
    {
        var arrowInstance = (GameObject) Instantiate(ArrowPrefab);

        arrowInstance.transform.parent = transform;
        // The arrow sits 0.6 widths before the first ticket, opposite to the direction the strip
        // runs.
        arrowInstance.transform.position = transform.position - _moveDir*_distBetweenElements*0.6f;
        arrowInstance.transform.localRotation = Quaternion.identity;

        arrowInstance.name = "Arrow";
    }

    private GameObject AddBlankTicket(bool hasMask)
    {
        var ticket = (GameObject) Instantiate(TicketPrefab);

        ticket.transform.parent = transform;
        // Placed at the index of the button about to be added, so it must be called before
        // _numButtons is incremented.
        ticket.transform.position = transform.position + _moveDir*_distBetweenElements*_numButtons;
        ticket.transform.localRotation = Quaternion.identity;
        ticket.name = "BlankTicket";

        if(hasMask)
        {
            var tempMask = (GameObject)Instantiate(TicketWithMaskPrefab);
            tempMask.transform.parent = ticket.transform;
            tempMask.transform.localRotation = Quaternion.identity;
            // Offset 2 units along z from the ticket.
            tempMask.transform.localPosition = new Vector3(0, 0, 2);
        }

        return ticket;
    }

    protected void DisplayGUITexture(GUITexture displayTexture)
    {
        if (DisplayingGUI)
        {
            Debug.LogWarning("Attempting To Display one GUI while another is already active.");
            return;
        }

        if (displayTexture == null)
        {
            Debug.LogError("GameObject does not have a GuiTexture component");
            return;
        }

        displayTexture.enabled = true;
        _currentGuiObject = displayTexture;
        _currentGuiObject.SendMessage("MSG_OnDisplay", SendMessageOptions.DontRequireReceiver);
        // Must come after _currentGuiObject is set, because the DisplayingGUI setter uses it.
        DisplayingGUI = true;
    }

    protected Transform GetMaskFromTicket(GameObject ticketObject)
    {
        if (ticketObject == null)
        {
            Debug.LogError("ticket object is null");
            return null;
        }

        var maskObjectTransform = UnityHelper.FindTransform(ticketObject.transform, "MaskObject");

        if (maskObjectTransform == null)
        {
            Debug.LogError("mask object is null");
            return null;
        }

        return maskObjectTransform;
    }
}
