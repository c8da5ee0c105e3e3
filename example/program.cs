using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;

/// <summary>
/// The game's start: sets up the device, loads the scene, then runs frames and reads typed
/// commands, one a line: click PATH, key escape, slide PATH VALUE, wait SECONDS, show, quit.
/// Settings: GAME_IDENTIFIER (Application.identifier, default com.mega.four), GAME_PREFS (the
/// PlayerPrefs file, default player.prefs), ANDROID_MANUFACTURER and ANDROID_MODEL (android.os.Build).
/// </summary>
public static class program
{
	public static void Main(string[] args)
	{
		start(Environment.GetEnvironmentVariable("GAME_PREFS") ?? "player.prefs");
		BlockingCollection<string> commands = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				commands.Add(line);
			}
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		float wait_until = 0;
		while (!Host.QuitRequested) {
			string line;
			if (Time.time >= wait_until && commands.TryTake(out line)) {
				wait_until = Time.time + run(line.Trim());
			} else if (Time.time >= wait_until && commands.IsCompleted) {
				break;
			} else {
				Host.Wait(1 / 30f);
			}
		}
	}

	/// <summary>
	/// Sets the device from the settings and loads the scene, as Unity does at launch.
	/// </summary>
	public static void start(string prefs_file)
	{
		Application.identifier = Environment.GetEnvironmentVariable("GAME_IDENTIFIER") ?? "com.mega.four";
		Host.DeviceManufacturer = Environment.GetEnvironmentVariable("ANDROID_MANUFACTURER") ?? Host.DeviceManufacturer;
		Host.DeviceModel = Environment.GetEnvironmentVariable("ANDROID_MODEL") ?? Host.DeviceModel;
		Host.Reset(prefs_file);
		scene.load();
	}

	/// <summary>
	/// Runs one command and returns the seconds to wait before the next.
	/// </summary>
	static float run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return 0;
		}
		Console.WriteLine("> " + line);
		switch (words[0]) {
		case "click":
			Host.Click(line.Substring(6).Trim());
			Host.Wait(1 / 30f);
			break;
		case "key":
			if (words.Length > 1 && words[1] == "escape") {
				Host.PressKey(KeyCode.Escape);
				Host.Wait(1 / 30f);
			}
			break;
		case "slide":
			Host.Slide(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
			Host.Wait(1 / 30f);
			break;
		case "wait":
			return float.Parse(words[1], CultureInfo.InvariantCulture);
		case "show":
			show(scene.canvas, 0);
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("commands: click PATH, key escape, slide PATH VALUE, wait SECONDS, show, quit");
			break;
		}
		return 0;
	}

	/// <summary>
	/// Prints the active objects under go with their texts, labels, buttons, and scale, rotation
	/// or position where not default. A button's own "Text" child is printed on its line.
	/// </summary>
	public static void show(GameObject go, int depth)
	{
		if (go == null || !go.activeSelf) {
			return;
		}
		Console.WriteLine(new string(' ', depth * 2) + go.name + describe(go));
		bool is_labelled_button = go.GetComponent<Button>() != null;
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;
			if (!(is_labelled_button && child.name == "Text")) {
				show(child, depth + 1);
			}
		}
	}

	static string describe(GameObject go)
	{
		string s = string.Empty;
		Text text = go.GetComponent<Text>();
		if (text != null) {
			s += ": \"" + text.text.Replace("\n", "\\n") + "\"";
		}
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) {
			s += ": \"" + label.text + "\"" + alpha(label.color);
		}
		Button button = go.GetComponent<Button>();
		if (button != null) {
			GameObject label_go = helper.get_child(go, "Text");
			s += " [button" + (label_go != null && label_go.GetComponent<Text>().text.Length > 0 ? " \"" + label_go.GetComponent<Text>().text + "\"" : "") + "]";
		}
		UIButton ui_button = go.GetComponent<UIButton>();
		if (ui_button != null) {
			s += ui_button.enabled ? " [ui button]" : " [ui button, disabled]";
		}
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null) {
			s += alpha(texture.color);
		}
		Slider slider = go.GetComponent<Slider>();
		if (slider != null) {
			s += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
		}
		Image image = go.GetComponent<Image>();
		if (image != null && image.sprite != null) {
			s += " image " + image.sprite.name;
		}
		Transform t = go.transform;
		if (t.localScale != Vector3.one) {
			s += " scale " + t.localScale;
		}
		if (t.localEulerAngles != Vector3.zero) {
			s += " rotation " + t.localEulerAngles;
		}
		if (t.localPosition != Vector3.zero) {
			s += " position " + t.localPosition;
		}
		return s;
	}

	static string alpha(Color c)
	{
		return c.a < 1 ? " alpha " + c.a.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
	}
}
