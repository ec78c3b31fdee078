/*
 * Shows the current time of day on a ScoreBarrelSystem on the same object, updated once per
 * second.
 */
using UnityEngine;
using System;

public class WorldClock : MonoBehaviour
{
	
	private ScoreBarrelSystem _barrelSystem;
	
	void Start ()
	{
		_barrelSystem = GetComponent<ScoreBarrelSystem>();
		// The first call comes after one second and then repeats every second, calling UpdateTime
		// by name.
		InvokeRepeating("UpdateTime", 1.0f, 1.0f);
	}
	
	void UpdateTime ()
	{
		// The value is the number of whole seconds since midnight. Example: 01:00:30 gives 3630.
		_barrelSystem.Value = (int)DateTime.Now.TimeOfDay.TotalSeconds;
	}
}
