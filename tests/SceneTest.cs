using System;
using UnityEngine;
using Xunit;

// Engine state is static: tests run one at a time, each on an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on an empty scene with the Main Camera's GameController, where the levels send
/// GameOverMessage.
/// </summary>
public abstract class SceneTest
{
	protected GameController controller;

	protected SceneTest()
	{
		Engine.Clear();
		controller = new GameObject("Main Camera").AddComponent<GameController>();
		controller.LevelComplete = Inactive("LevelComplete");
		controller.LevelFailed = Inactive("LevelFailed");
	}

	protected bool Complete => controller.LevelComplete.activeSelf;

	protected static GameObject Inactive(string name)
	{
		GameObject o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	protected static T Tagged<T>(string tag) where T : Component, new()
	{
		GameObject o = new GameObject(tag);
		o.tag = tag;
		return o.AddComponent<T>();
	}

	protected static void Seconds(float seconds) => Engine.Frames((int)Math.Round(seconds / Time.deltaTime));
}
