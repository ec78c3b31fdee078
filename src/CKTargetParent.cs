/*
 * Sorts a scene's cricket targets, collected once on awake, into score targets (the children of
 * the two, four and six parents) and fielders, and switches them by round. A target belongs to a
 * round when AppearRoundMin <= round <= AppearRoundMax; activating a round activates and opens
 * those targets and deactivates the rest. MovingOuts is a separate array from the editor whose
 * IsOpen flags are toggled together.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System.Linq;

public class CKTargetParent : GameBehaviour {


	public Transform TargetTwoParent;
	public Transform TargetFourParent;
	public Transform TargetSixParent;
	public Transform TargetFielders;

	public CKTarget[] MovingOuts;

	readonly List<CKTarget> _targetsAllScores = new List<CKTarget>();
	readonly List<CKTarget> _targetsFielders = new List<CKTarget>();

	int _totalNumberOfFielders = 0;


	protected override void OnAwake() {
		_targetsAllScores.AddRange(TargetTwoParent.GetComponentsInChildren<CKTarget>());
		_targetsAllScores.AddRange(TargetFourParent.GetComponentsInChildren<CKTarget>());
		_targetsAllScores.AddRange(TargetSixParent.GetComponentsInChildren<CKTarget>());
		_targetsFielders.AddRange(TargetFielders.GetComponentsInChildren<CKTarget>());
	}

	public int NumScoreTargets {
		get {
			return _targetsAllScores.Count;
		}
	}

	public void ActivateAllTargetsForRound(int round) {
		ActivateAllTargets(_targetsFielders, round);
		ActivateAllTargets(_targetsAllScores, round);
	}

	public void ActivateFieldersForRound(int round) {
		ActivateAllTargets(_targetsFielders, round);
	}

	public void SetMovingOutsOpen(bool open) {
		foreach (CKTarget target in MovingOuts) {
			target.IsOpen = open;
		}
	}

	static void ActivateAllTargets(IEnumerable<CKTarget> targetList, int round) {
		foreach (CKTarget target in targetList) {
			// For example, a target with min 1 and max 2 is deactivated in round 3 and activated
			// in rounds 1 and 2.
			if (target.AppearRoundMin > round || target.AppearRoundMax < round) {
				target.DeactivateTarget();
			} else {
				target.ActivateTarget();
				// Opens the target explicitly after activating it.
				target.IsOpen = true;
			}
		}
	}
	static void DeactivateTargets(IEnumerable<CKTarget> targetList) {
		foreach (CKTarget target in targetList) {
			target.DeactivateTarget();
			// Deactivation here also closes each target.
			target.IsOpen = false;
		}
	}

	public void DeactivateScoreTargets() {
		DeactivateTargets(_targetsAllScores);
	}

	public void DeactivateFielders() {
		DeactivateTargets(_targetsFielders);
	}

	/// <summary>
	/// Leaves in-range targets untouched and, unlike DeactivateTargets, does not change IsOpen on
	/// the ones it deactivates.
	/// </summary>
	public void DeactivateInvalidScoreTargetsForRound(int round) {
		foreach (CKTarget target in _targetsAllScores) {
			if (round >= target.AppearRoundMin && round <= target.AppearRoundMax) {
				continue;
			}
			target.DeactivateTarget();
		}
	}

	public int GetNumberOfScoreTargetsForRound(int round) {
		// Uses the same range test as ActivateAllTargets, written as "not past the maximum".
		return _targetsAllScores.Count(target => target.AppearRoundMin <= round && !(target.AppearRoundMax < round));
	}


	public int GetNumberOfActiveScoreTargets() {
		// Counts open targets, which drops as targets are hit and closed.
		return _targetsAllScores.Count(target => target.IsOpen);
	}

	public CKTarget GetRandomTarget() {
		// Returns the first open score target in list order (twos, then fours, then sixes), or
		// null when none is open.
		foreach (CKTarget target in _targetsAllScores) {
			if (target.IsOpen) {
				return target;
			}
		}

		return null;
	}
}
