/*
 * Base for on-screen controls: subclasses write UserInput and the press flags, and the direction
 * properties read the signs of UserInput's x and y. Init finds a collider on this object or,
 * failing that, in its children, for subclasses to raycast against.
 */
using UnityEngine;

public class PennyArcadeControl : GameBehaviour {

	public Vector3 UserInput = new Vector3(0f, 0f, 0f);	

	protected bool _pressed = false;
	protected bool _wasPressed = false;

	protected Collider _collider;

	protected void Init() {
		InitCollider();
	}

	protected void InitCollider() {
		// Uses the collider on this object first and searches the children only when there is
		// none.
		_collider = collider;
		if (_collider != null) {
			return;
		}

		_collider = gameObject.GetComponentInChildren<Collider>();
		if (_collider == null) {
			Debug.LogError("No Collider Component on PennyArcadeControl");
		}
	}
	
	public bool Pressed {
		get {
			return _pressed;
		}
	}
	
	public bool WasPressed {
		get {
			return _wasPressed;
		}
	}
	
	public bool Left {
		get {
			return UserInput.x < 0f;
		}
	}
	
	public bool Right {
		get {
			return UserInput.x > 0f;
		}
	}
	
	public bool Up {
		get {
			return UserInput.y > 0f;
		}
	}
	
	public bool Down {
		get {
			return UserInput.y < 0f;
		}
	}
}
