using UnityEngine;

/// <summary>
/// Builds scene objects in code as the editor would, with blank placeholder art: textures,
/// materials, clips and animations that carry only a name and a size or length.
/// </summary>
static class Kit
{
	public static Texture2D Tex(string name, int width = 256, int height = 256) { return new Texture2D(width, height) { name = name }; }
	public static Material Mat(string name) { return new Material(name); }
	public static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

	public static GameObject Obj(string name, Transform parent = null, Vector3 localPosition = default(Vector3))
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, Vector3 localPosition = default(Vector3)) where T : Component
	{
		return Obj(name, parent, localPosition).AddComponent<T>();
	}

	/// <summary>A GUITexture at screen fractions x, y (its centre), w by h, showing a blank texture.</summary>
	public static GUITexture Gui(string name, Transform parent, float x, float y, float w, float h, string texture = null)
	{
		var gui = Add<GUITexture>(name, parent);
		gui.transform.position = new Vector3(x, y, 0);
		gui.transform.localScale = new Vector3(w, h, 1);
		gui.texture = Tex(texture ?? name);
		return gui;
	}

	public static GUIText Text(string name, Transform parent, float x, float y)
	{
		var text = Add<GUIText>(name, parent);
		text.transform.position = new Vector3(x, y, 0);
		return text;
	}

	/// <summary>A box of the given size with a renderer and, unless collider is false, a box collider.</summary>
	public static GameObject Box(string name, Transform parent, Vector3 localPosition, Vector3 size, bool trigger = false, bool collider = true)
	{
		var go = Obj(name, parent, localPosition);
		go.transform.localScale = size;
		go.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		if (collider) go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	/// <summary>A booth's ball prefab: a sphere of the given size with a body that pauses with the booth.</summary>
	public static GameObject Ball(string name, float size)
	{
		var ball = Prefab(name);
		ball.transform.localScale = Vector3.one * size;
		ball.AddComponent<MeshRenderer>().sharedMaterial = Mat(name);
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BBBall>();
		ball.AddComponent<PauseableRigidbody>();
		return ball;
	}

	/// <summary>A row of score barrels, digits long, each a copy of a prefab named barrel.</summary>
	public static ScoreBarrelSystem Barrels(string name, Transform parent, Vector3 position, int digits, string barrel)
	{
		var prefab = Prefab(barrel);
		prefab.AddComponent<MeshRenderer>().sharedMaterial = Mat(barrel);
		var row = Add<ScoreBarrelSystem>(name, parent, position);
		row.BarrelPrefab = prefab;
		row.NumBarrels = digits;
		return row;
	}

	public static Animation Anim(GameObject go, string clipName, float length, bool loop = false)
	{
		var animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = clipName, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		animation.AddClip(animation.clip, clipName);
		return animation;
	}

	public static Camera Cam(string name, Transform parent, Vector3 position, Vector3 lookAt)
	{
		var cam = Add<Camera>(name, parent);
		cam.transform.position = position;
		cam.transform.LookAt(lookAt);
		return cam;
	}

	/// <summary>
	/// A booth's root with its game, its menu camera, two camera spots, and its sound list with a
	/// clip for every field.
	/// </summary>
	public static T Booth<T, TSounds>(string name, Transform parlour, Vector3 origin) where T : ParlourGame where TSounds : Component
	{
		var game = Add<T>(name, parlour, origin);
		game.MenuCamera = Cam("MenuCamera", game.transform, origin + new Vector3(0, 8, -25), origin + new Vector3(0, 5, 0));
		game.CameraPositionParent = Obj("CameraPositions", game.transform);
		Cam("Spot0", game.CameraPositionParent.transform, origin + new Vector3(0, 4, -10), origin + new Vector3(0, 2, 10));
		Cam("Spot1", game.CameraPositionParent.transform, origin + new Vector3(-8, 6, -8), origin + new Vector3(0, 2, 10));
		var sounds = Add<TSounds>(typeof(TSounds).Name, game.transform);
		foreach (var field in typeof(TSounds).GetFields())
			field.SetValue(sounds, Clip(field.Name));
		return game;
	}

	/// <summary>An object kept as an asset: Instantiate gives live copies of it.</summary>
	public static GameObject Prefab(string name)
	{
		return Host.MakeAsset(new GameObject(name));
	}
}
