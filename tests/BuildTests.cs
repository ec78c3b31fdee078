/*
 * Checks that a paused PrefabSpawner and a paused BaseLight strobe hold their timers through the
 * pause and carry on from where they stopped.
 */
using UnityEngine;
using Xunit;

/// <summary>The parts the engine stand-in and GameBehaviour give the scripts: pause and waits.</summary>
public class BuildTests
{
	[Fact]
	public void PausedSpawnerWaitsOutThePauseThenSpawnsAfterTheTimeItHadLeft()
	{
		Host.Reset();
		var parent = new GameObject("Balls");
		var spawner = new GameObject("Spawner").AddComponent<PrefabSpawner>();
		spawner.Prefab = Host.MakeAsset(new GameObject("Ball"));
		spawner.SpawnParent = parent;
		spawner.FirstSpawnTime = 1;
		spawner.KeepSpawning = false;
		Player.Wait(0.6f);
		spawner.Paused = true;
		spawner.OnPause();
		Player.Wait(3);
		Assert.Equal(0, parent.transform.childCount);
		spawner.Paused = false;
		spawner.OnResume();
		// The spawn was due at 1 s and 0.6 s had passed before the pause, leaving 0.4 s. So there
		// is nothing after 0.3 s and one ball after 0.5 s.
		Player.Wait(0.3f);
		Assert.Equal(0, parent.transform.childCount);
		Player.Wait(0.2f);
		Assert.Equal(1, parent.transform.childCount);
	}

	[Fact]
	public void BaseLightStrobeWaitsOutAPause()
	{
		Host.Reset();
		var go = new GameObject("Base");
		go.AddComponent<MeshRenderer>();
		new GameObject("Light").AddComponent<MeshRenderer>().transform.parent = go.transform;
		var light = go.AddComponent<BaseLight>();
		light.StrobeFlash();
		light.Paused = true;
		Player.Wait(2);
		Assert.True(light.LightIsOn);
		light.Paused = false;
		Player.Wait(0.12f);
		Assert.False(light.LightIsOn);
		Player.Wait(1);
		Assert.False(light.LightIsOn);
	}
}
