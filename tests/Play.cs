using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and drives it as the host does.
/// </summary>
public abstract class Play
{
	protected Play() => Engine.Reset();

	protected static RayCast Ray => Camera.main.GetComponent<RayCast>();

	protected static (float, float, float) Cam => (Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);

	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// The game as it starts, waited through its intro into today's scene.
	/// </summary>
	protected static void Start()
	{
		Scenes.Play();
		Engine.Wait(2.4f);
	}

	/// <summary>
	/// A scene of the camera rig, a DateController and what the test builds, Start run.
	/// </summary>
	protected static void Load(Action build)
	{
		Engine.AddScene("test", () =>
		{
			Scenes.Rig();
			Scenes.Make("DateController", null, 0, 18);
			build();
		});
		SceneManager.LoadScene("test");
		Engine.Frame(Scenes.Step);
		Engine.Frame(Scenes.Step);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Assert.True(Commands.Run(command), command);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static string Playing(AudioSource source) => source.isPlaying ? source.clip.name : null;

	protected static bool Lit(string button) => Get<Button_Animated>(button).Parts[0].enabled;

	/// <summary>
	/// The times at which the source starts to play, over the given run of frames.
	/// </summary>
	protected static List<float> Ticks(AudioSource source, float seconds)
	{
		var at = new List<float>();
		var was = false;
		for (int i = 0; i <= seconds * 50; i++)
		{
			if (source.isPlaying && !was)
				at.Add(i * Scenes.Step);
			was = source.isPlaying;
			Engine.Frame(Scenes.Step);
		}
		return at;
	}
}
