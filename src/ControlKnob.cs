/*
 * Turns a knob by dragging on it with a touch or the left mouse button. A press whose ray hits the
 * knob's collider latches the hit point. While the knob is latched, each fixed step rotates the
 * knob by the signed angle between the latched point and the new hit point, as measured around the
 * knob's position, and writes that angle to UserInput.x.
 */
using UnityEngine;


public class ControlKnob : PennyArcadeControl {

	Vector3 _latchPoint;

	bool _latched;

	override protected void OnAwake() {
		Init();
	}
	
	void Latch(Vector3 point) {
		_latchPoint = point;
		_latched = true;
	}

	void Unlatch() {
		_latched = false;
	}

	/// <summary>
	/// Both vectors are flattened to the XY plane. Acos of their dot gives the size of the angle
	/// and the 2D cross product gives its sign. For example, old (1,0) and next (0,1) give dot 0
	/// and det 1, so deltaAngle is +π/2.
	/// </summary>
	void RotateControlToPoint(Vector3 newPos) {
		Vector3 old = _latchPoint - transform.position;
		old.z = 0;
		old.Normalize();
		Vector3 next = newPos - transform.position;
		next.z = 0;
		next.Normalize();
		
		float dot = Vector3.Dot(old, next);
		
		float det = (old.x * next.y - next.x * old.y);
		float angle = Mathf.Atan2(det, dot);            //atan2(y, x) or atan2(sin, cos)
		angle = Mathf.Sign(angle);
		
		float rads = Mathf.Acos(Mathf.Clamp(dot, -1.0f, 1.0f));
		
		float deltaAngle = (rads * angle);
		transform.RotateAround(transform.up, deltaAngle);
		UserInput.x = deltaAngle * 1.00f;
		
		// Moving the latch point means the next step measures only the new movement.
		_latchPoint = newPos;
	}

	public override void OnFixedUpdate() {

		// Cleared each step, so UserInput.x stays zero unless a rotation happens this step.
		UserInput.x = 0f;

		if(!_latched) {

			//MOBILE USE
			if(Input.touchCount > 0) {
				foreach(Touch touch in Input.touches) {
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) {
						Ray rayFromTouch = GameSettings.GetCamera().ScreenPointToRay(touch.position);
						RaycastHit hitInfo;
						if(_collider.Raycast(rayFromTouch, out hitInfo, Mathf.Infinity)) {
							Latch(hitInfo.point);
						}
					}	
				}
			}//END

			//PC USE
			else if(Input.GetMouseButton(0)) {
				Ray ray = GameSettings.GetCamera().ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(_collider.Raycast(ray, out hit, Mathf.Infinity)) {
					Latch(hit.point);
				}
			}
		}	
		else {
			//MOBILE USE
			if(Input.touchCount > 0) {
				foreach(Touch touch in Input.touches) {
					if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved) {
						Ray rayFromTouch = GameSettings.GetCamera().ScreenPointToRay(touch.position);
						RaycastHit hitInfo;
						if(_collider.Raycast(rayFromTouch, out hitInfo, Mathf.Infinity)) {
							RotateControlToPoint(hitInfo.point);
						}
					}	
				}
			}//END

			//PC USE
			else if(Input.GetMouseButton(0)) {
				Ray ray = GameSettings.GetCamera().ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if(_collider.Raycast(ray, out hit, Mathf.Infinity)) {
					RotateControlToPoint(hit.point);
				}
			} else { Unlatch(); }
		}
	}
}
