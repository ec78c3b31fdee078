/*
 * Places one tick graphic per achievement that a subclass registers, and shows each tick only when
 * its achievement is unlocked. Awake first lets the subclass register achievements through
 * InitializePage and AddAchievement. It then builds the ticks and hides them, so registration must
 * finish before tick creation. The display and close messages then show or hide the ticks.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementsPage : MonoBehaviour
{
	public GameObject Tick;

	private int _count;
	private GameObject[] _ticks;

	private readonly Dictionary<int, Achievement> _achievementList = new Dictionary<int, Achievement>();

	private const float RightMargain = 0.14f;
	private const float TopMargain = 0.645f;
	private const float VerticalSpacing = 0.065f;

	public void Awake()
	{
		InitializePage();

		CreateTicks();
		HideTicks();
	}

	private void CreateTicks()
	{
		if (_count == 0)
		{
			Debug.LogWarning("No Achievements On This Page");
			return;
		}

		_ticks = new GameObject[_count];
		for(int i = 0; i < _count; i++)
		{
			_ticks[i] = (GameObject)Instantiate(Tick);
			_ticks[i].gameObject.name = "Tick_" + i;
			_ticks[i].transform.parent = transform.parent;
			// Ticks stack downward from the top margin, so tick 2 sits at y = 0.645 - 2 * 0.065 =
			// 0.515.
			_ticks[i].transform.localPosition = new Vector3(RightMargain, TopMargain - i * VerticalSpacing, 50.0f);
			_ticks[i].transform.localScale = new Vector3(0.10f, 0.2f, 1.0f);
		}
	}

	protected virtual void InitializePage() { }

	protected void AddAchievement(Achievement achievement)
	{ 
		// Keys run 0, 1, 2… in the order achievements are added, which matches the tick indices
		// that DisplayTicks uses.
		_achievementList.Add(_count++, achievement);
	}

	public void HideTicks()
	{
		// With no achievements, _ticks was never created, so this early return avoids touching a
		// null array.
		if (_count == 0) return;
		foreach (GameObject o in _ticks)
		{
			o.GetComponent<GUITexture>().enabled = false;
		}
	}

	public void DisplayTicks()
	{
		if (_count == 0) return;
		for(int i = 0; i < _ticks.Length; i++)
		{
			GameObject o = _ticks[i];
			o.GetComponent<GUITexture>().enabled = AchievementSystem.IsUnlocked(_achievementList[i]);
		}
	}

	private void MSG_OnDisplayAchievements()
	{
		DisplayTicks();
	}

	private void MSG_OnCloseAchievements()
	{
		HideTicks();
	}
}
