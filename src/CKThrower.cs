/*
 * Spawns a projectile prefab held kinematic as a child of this object, then throws it on request.
 * MSG_Spawn replaces any unthrown projectile and, if a receiver is set, sends it SpawnMsg with the
 * new instance. MSG_Throw moves the held projectile under InstantiatedObjectParent, activates its
 * GameBehaviours, adds a DestroyInSeconds with DestroyTime 15 and applies an impulse picked from
 * ThrowForces plus per-axis jitter. After a throw the thrower lets go of the instance, so another
 * throw does nothing until the next spawn.
 */
using UnityEngine;

using System;

public class CKThrower : MonoBehaviour {

	public GameObject InstantiatedObjectParent;
	public GameObject Prefab;
	public GameObject MessageReceiver;
	public bool AddRandomness = false;
	public Vector3[] ThrowForces;
	public bool DebugThrowIndex = false;
	public int ForceIndex = 0;


	public string SpawnMsg = "MSG_BallSpawned";
	
	public Vector3 ThrowRandomness = Vector3.zero;
	
	GameObject _projectileInstance;
	Rigidbody _projectileInstanceBody;
	
	public void MSG_Spawn() {
		SpawnPrefab();
	}
	
	public void MSG_Throw() {
		Throw();
	}

	void Throw() {
		// With nothing held, for example a second throw before a new spawn, the call does nothing.
		if (_projectileInstance == null || _projectileInstanceBody == null) {
			return;
		}

		_projectileInstanceBody.isKinematic = false;

		_projectileInstance.transform.parent = InstantiatedObjectParent.transform;

		// Integer Random.Range excludes its upper bound, so any index into ThrowForces can be
		// picked; DebugThrowIndex forces ForceIndex instead.
		int randomIndex = DebugThrowIndex ? ForceIndex : UnityEngine.Random.Range(0, ThrowForces.Length);
		Vector3 force = ThrowForces[randomIndex];

		Vector3 totalForce = force;

		// For example, force x 2 with randomness x 0.5 gives an x between 1.5 and 2.5.
		totalForce.x = UnityEngine.Random.Range(-ThrowRandomness.x, ThrowRandomness.x) + force.x;
		totalForce.y = UnityEngine.Random.Range(-ThrowRandomness.y, ThrowRandomness.y) + force.y;
		totalForce.z = UnityEngine.Random.Range(-ThrowRandomness.z, ThrowRandomness.z) + force.z;

		// Passing true includes inactive children, so disabled behaviours on the projectile are
		// activated too.
		GameBehaviour[] gameBehaviours = _projectileInstance.GetComponentsInChildren<GameBehaviour>(true);
		foreach(GameBehaviour parlourGameBehaviour in gameBehaviours) {
			parlourGameBehaviour.Activate();
		}

		DestroyInSeconds destroyerInstance = _projectileInstance.AddComponent<DestroyInSeconds>();
		destroyerInstance.DestroyTime = 15;
		
		_projectileInstanceBody.AddForce(totalForce, ForceMode.Impulse);
		
		// Clearing the reference keeps the next spawn from destroying a ball already in flight.
		_projectileInstance = null;
		_projectileInstanceBody = null;
	}

	void SpawnPrefab() {
		if (Prefab == null) {
			Debug.LogWarning("PrefabSpawner::SpawnPrefab - Prefab is null");
			return;				
		}
		
		// Only an unthrown projectile can still be held here, so replacing it never removes a
		// thrown ball.
		if (_projectileInstance != null) {
			Debug.Log("Projectile Already exists, Destroyng it");
			Destroy(_projectileInstance);
		}
		
		_projectileInstance = Instantiate(Prefab, transform.position, transform.rotation) as GameObject;
		_projectileInstance.transform.parent = transform;

		_projectileInstanceBody = _projectileInstance.GetComponentInChildren<Rigidbody>();
		// Kinematic keeps the ball still at the spawn point until Throw releases it.
		_projectileInstanceBody.isKinematic = true;

		if (MessageReceiver != null) {
			MessageReceiver.SendMessage(SpawnMsg, _projectileInstance);
		}
	}
	
	protected void OnDrawGizmos() {
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
