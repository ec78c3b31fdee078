/*
 * Turns a drag from touch or mouse into a position along a path of control points, moving
 * MoveableBody there and reporting each step's change in UserInput.x. On awake the children of
 * ControlPointsParent, sorted by name, become the path, which is split into equal percentage
 * segments whatever their lengths. Each fixed update either latches onto a press whose ray hits
 * this control's collider or, while latched, shifts the slide percent by the drag between raycast
 * hits. Releasing the press unlatches, and Init must run at the end of setup so _collider exists
 * for the raycasts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ControlSlider : PennyArcadeControl {

	public GameObject ControlPointsParent = null;
	public GameObject MoveableBody = null;
	public float InitialPositionPercent = 0.5f;

	readonly List<Transform> _controlPoints = new List<Transform>();
	Vector3 _initialPosition = Vector3.zero;
	int _currentControlPointIndex = 0;
	float _slidePercent = 0f;
	float _percentPerControlNode = 0f;
	Vector3 _latchPoint = Vector3.zero;
	bool _latched = false;
	int _latchedFingerID = -1;
	/// <summary>
	/// Percent at the start of the current fixed step, used to report that step's movement.
	/// </summary>
	float _lastSlidePercent = 0f;


	override protected void OnAwake() {
		if (ControlPointsParent == null) {
			Debug.LogError("ControlPointsParent is null");
			return;
		}

		// At least two points are needed for a segment; if there are fewer, setup stops and Init
		// is never called.
		if (ControlPointsParent.transform.childCount < 2) {
			Debug.LogError("ControlPointsParent does not have enough children. Must be >= 2");
			return;
		}

		Transform[] children = UnityHelper.GetAllChildren(ControlPointsParent.transform);

		_controlPoints.AddRange(children);
		// Sorting compares names as strings, so "Point10" comes before "Point2".
		_controlPoints.Sort(delegate (Transform a, Transform b) { return a.name.CompareTo(b.name); });
		// For example, 5 points give 4 segments of 0.25 each.
		_percentPerControlNode = 1.0f / (_controlPoints.Count - 1);

		Vector3 posAtFirstControlNode = _controlPoints[0].transform.position;
		MoveableBody.transform.position = posAtFirstControlNode;
		// Reset moves the body here first, but UpdatePosition then places it at
		// InitialPositionPercent.
		_initialPosition = posAtFirstControlNode;


		_slidePercent = InitialPositionPercent;
		_latched = false;

		UpdatePosition();
		Init();
	}


	void Latch(Vector3 point) {
		_latchPoint = point;
		_latched = true;

	}

	override public void OnParlourGameReset() {
		MoveableBody.transform.position = _initialPosition;
		_slidePercent = InitialPositionPercent;

		_latched = false;
		_latchedFingerID = -1;

		UpdatePosition();
	}

	void Unlatch() {
		_latched = false;
	}



	void SlideControlToPosition(Vector3 newPos) {
		Vector3 latchDirection = newPos - _latchPoint;
		// Height is ignored, and the drag's direction comes only from its x sign while its size
		// includes z; for example, a 2-unit drag toward +x adds 0.1.
		latchDirection.y = 0;

		float sign = Mathf.Sign(latchDirection.x);
		float distance = latchDirection.magnitude;

		const float slideSpeedMultiplier = 0.05f;

		// A drag of zero length leaves the slider and the latch point unchanged.
		if (distance <= System.Single.Epsilon) { 
			return;
		}

		_slidePercent += distance * sign * slideSpeedMultiplier;

		UpdatePosition();

		// The latch point follows the hit, so the next step measures only the new drag.
		_latchPoint = newPos;
	}

	public float GetLastMoveAmount() {
		return _slidePercent - _lastSlidePercent;
	}

	void UpdatePosition() {
		_slidePercent = Mathf.Clamp(_slidePercent, 0f, 1f);

		MoveableBody.transform.position = GetPositionAtPercent(_slidePercent);
	}


	Vector3 GetPositionAtPercent(float slidePercent) {
		// For example, with 5 points and 0.25 per segment, percent 0.6 gives points 2 and 3,
		// remainder 0.1 and fraction 0.4, so the result is 40% of the way from point 2 to point 3.
		int pointAIndex = Mathf.FloorToInt(slidePercent / _percentPerControlNode);
		int pointBIndex = Mathf.CeilToInt(slidePercent / _percentPerControlNode);

		float slideDistAfterLastPoint = slidePercent % _percentPerControlNode;

		Vector3 controlLength = _controlPoints[pointBIndex].transform.position - _controlPoints[pointAIndex].transform.position;

		float controlLengthPercent = slideDistAfterLastPoint / _percentPerControlNode;


		return _controlPoints[pointAIndex].transform.position + (controlLengthPercent * controlLength);
	}

	override public void OnFixedUpdate() {
		_lastSlidePercent = _slidePercent;

		if (_latched) {
			DoStateLatched();
		} else {
			DoStateNotLatched();
		}

		// Reports only this step's change, which is zero when there was no drag.
		UserInput.x = _slidePercent - _lastSlidePercent;
	}



	void DoStateLatched() {
		if (!InputManager.FingerIsDown) {
			Unlatch();
			return;
		}

		if (!Input.multiTouchEnabled) {
			DoRaycastToSlide(InputManager.CurrentTouchPosition);
			return;
		}

		// It's mobile, find the right touch position
		foreach (Touch touch in Input.touches) {
			// Only the latched finger moves the slider; other touches are skipped.
			if (touch.fingerId != _latchedFingerID) {
				continue;
			}

			DoRaycastToSlide(touch.position);
			break;
		}
	}

	void DoRaycastToSlide(Vector2 position) {
		Ray ray = GameSettings.GetCamera().ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();

		if (!_collider.Raycast(ray, out hit, float.PositiveInfinity)) {
			return;
		}

		SlideControlToPosition(hit.point);
	}

	void DoRaycastToLatch(Vector2 position, int fingerId) {
		Ray testRay = GameSettings.GetCamera().ScreenPointToRay(position);
		RaycastHit hit = new RaycastHit();

		if (!_collider.Raycast(testRay, out hit, float.PositiveInfinity)) {
			return;
		}

		// The single-pointer path passes finger id 0.
		_latchedFingerID = fingerId;
		Latch(hit.point);
	}

	void DoStateNotLatched() {
		if (!InputManager.FingerIsDown) {
			return;
		}

		if (!Input.multiTouchEnabled) {
			DoRaycastToLatch(InputManager.CurrentTouchPosition, 0);
			return;
		}

		// It's mobile, check each touch finger position for collisions to latch with
		foreach (Touch touch in Input.touches) {
			// Every touch is tested, so when several hit the collider the last one in the list
			// becomes the latched finger.
			DoRaycastToLatch(touch.position, touch.fingerId);
		}
	}
}
