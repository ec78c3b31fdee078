using UnityEngine;

/// <summary>
/// The cricket booth.
/// </summary>
static class CricketBooth
{
	public static ParlourGameCricket Build(Transform parlour, Vector3 origin)
	{
		var game = Kit.Add<ParlourGameCricket>("CricketBooth", parlour, origin);
		game.MenuCamera = Kit.Cam("MenuCamera", game.transform, origin + new Vector3(0, 8, -25), origin + new Vector3(0, 5, 0));
		game.CameraPositionParent = Kit.Obj("CameraPositions", game.transform);
		Kit.Cam("Spot0", game.CameraPositionParent.transform, origin + new Vector3(0, 4, -10), origin + new Vector3(0, 2, 10));
		Kit.Cam("Spot1", game.CameraPositionParent.transform, origin + new Vector3(-8, 6, -8), origin + new Vector3(0, 2, 10));
		return game;
	}
}
