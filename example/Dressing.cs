using UnityEngine;

/// <summary>
/// The booths' dressing and the parlour's decorations, and the debug aids.
/// </summary>
static class Dressing
{
	public static void Build(bool debug, ParlourGame baseball, ParlourGame cricket)
	{
	}
}
