/*
 * Cycles the GUITexture through Textures every ChangeRate seconds, starting after one interval and
 * wrapping from the last texture back to the first.
 */
using UnityEngine;

public class AnimatedGUITexture : MonoBehaviour
{
	public Texture[] Textures;
	public float ChangeRate = 0.2f;

	private int _currentIndex;

	private void Start()
	{
		InvokeRepeating("ChangeState", ChangeRate, ChangeRate);
	}

	private void ChangeState()
	{
		_currentIndex++;
		if (_currentIndex == Textures.Length)
		{
			_currentIndex = 0;
		}

		guiTexture.texture = Textures[_currentIndex];
	}
}
