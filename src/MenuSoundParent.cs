/*
 * Holds the menu audio clips and exposes the most recently awakened instance.
 */
using UnityEngine;

public class MenuSoundParent : MonoBehaviour
{
	private static MenuSoundParent _instance;

	public AudioClip MusicAmbient;
	public AudioClip Ambient;
	public AudioClip InsertCoin;
	public AudioClip EnterGame;
	public AudioClip RoundSuper;
	public AudioClip TicketMenu;

	public static MenuSoundParent Instance
	{
		get
		{
			// If no instance exists, a warning is logged and an empty one is created, whose clips
			// are all unset.
			if (_instance == null)
			{
				Debug.LogWarning("MenuSoundParent is null. Make sure title scene is run first");
        GameObject go = new GameObject("MenuSoundParent");
        _instance = go.AddComponent<MenuSoundParent>();
			}
			return _instance;
		}
		set
		{
			_instance = value;
		}
	}

	private void Awake()
	{
		_instance = this;
	}
}
