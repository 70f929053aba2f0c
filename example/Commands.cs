/*
 * Turns one typed line into simulated input and runs the engine forward. The first word picks the
 * action and the rest of the line is its argument. A line that matches no case returns false
 * before it touches input or runs a frame. Presses and releases last one frame, so each accepted
 * command except wait ends with one frame of Scenes.Step. Status reads the live objects into one
 * line.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The typed commands: click NAME, mouse X Y (world), press KEY, release KEY, wheel D, wait SECONDS.
/// Each runs frames of Scenes.Step.
/// </summary>
public static class Commands
{
	/// <summary>
	/// False for a line it can't read, which changes nothing.
	/// </summary>
	public static bool Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Keeps spaces inside the argument: "click MainMenu/resume" gives "MainMenu/resume".
		var rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		switch (words.FirstOrDefault())
		{
			// The cursor moves a frame before the press, so the hover is seen before the click.
			// The release frame is the shared one at the end.
			case "click" when GameObject.Find(rest) is GameObject target:
				Point(target.transform.position);
				Engine.Frame(Scenes.Step);
				Input.Press(KeyCode.Mouse0);
				Engine.Frame(Scenes.Step);
				Input.Release(KeyCode.Mouse0);
				break;
			case "mouse" when words.Length == 3 && Number(words[1], out var x) && Number(words[2], out var y):
				Point(new Vector3(x, y, 0));
				break;
			// IsDefined rejects numeric text such as "7", which TryParse would accept.
			case "press" when Enum.TryParse(rest, out KeyCode key) && Enum.IsDefined(key):
				Input.Press(key);
				break;
			case "release" when Enum.TryParse(rest, out KeyCode key) && Enum.IsDefined(key):
				Input.Release(key);
				break;
			case "wheel" when Number(rest, out var delta):
				Input.Scroll(delta);
				break;
			// Runs its own frames and skips the shared one: 0.5 gives ceil(25 - 0.001) = 25
			// frames, and 0 gives none.
			case "wait" when Number(rest, out var seconds) && seconds >= 0:
				Engine.Wait(seconds);
				return true;
			default:
				return false;
		}
		Engine.Frame(Scenes.Step);
		return true;
	}

	/// <summary>
	/// The mouse onto a world point.
	/// </summary>
	static void Point(Vector3 world) => Input.mousePosition = Camera.main.WorldToScreenPoint(world);

	/// <summary>
	/// The invariant culture reads "1.5" the same on every machine.
	/// </summary>
	static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	/// <summary>
	/// The cursor's mode, read off its sprite: 3 shows none.
	/// </summary>
	public static int Mode()
	{
		var changer = Camera.main.GetComponent<RayCast>().Cursor.GetComponent<CursorChanger>();
		// Returns -1 for a sprite that is not in Cursors.
		return changer.Curs1.sprite == null ? 3 : changer.Cursors.IndexOf(changer.Curs1.sprite);
	}

	public static string Status()
	{
		var cam = Camera.main;
		var ray = cam.GetComponent<RayCast>();
		var date = GameObject.Find("DateController").GetComponent<ReDater>();
		var playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.name + ":" + s.clip.name);
		// If "Volume" is not exposed, volume stays 0.
		Scenes.Mixer.GetFloat("Volume", out var volume);
		var credit = GameObject.Find("MainMenu/credit").GetComponent<TextMeshPro>().text.Replace("\n", " / ");
		return string.Create(CultureInfo.InvariantCulture,
			$"scene {SceneManager.GetActiveScene().name} | camera {cam.transform.position.x:0.##} {cam.transform.position.y:0.##} | cursor {(ray.cursor ? "on" : "off")} mode {Mode()} | {(ray.pause ? "paused" : "playing")} | date {string.Concat(date.numbs.Select(n => n.text))} | sound {string.Join(", ", playing)} | screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")} | volume {volume:0.#} dB | credit {credit}");
	}
}
