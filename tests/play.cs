using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as a player launches it: the example's start and scene, one game server stand-in
/// for all tests, the game's statics back to their first values (a new process), the stand-ins'
/// test switches off, and what the game prints kept in output.
/// </summary>
public static class play
{
	public static readonly game_server.server server = game_server.server.start(0);
	public static StringWriter output = new StringWriter();
	static readonly Dictionary<FieldInfo, object> first_values = new Dictionary<FieldInfo, object>();

	/// <summary>
	/// Keeps the first value of every static field of the game, as a new process starts with them.
	/// </summary>
	static play()
	{
		foreach (Type t in typeof(game_controller).Assembly.GetTypes()) {
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsLiteral && !f.IsInitOnly) {
					first_values[f] = copy(f.GetValue(null));
				}
			}
		}
	}

	/// <summary>
	/// A copy of a kept value: lists and the game's own plain objects are copied, so the game's
	/// changes to them never reach the kept value.
	/// </summary>
	static object copy(object value)
	{
		if (value is IList list) {
			IList new_list = (IList)Activator.CreateInstance(value.GetType());
			foreach (object item in list) {
				new_list.Add(copy(item));
			}
			return new_list;
		}
		if (value != null && value.GetType().Assembly == typeof(game_controller).Assembly && !(value is UnityEngine.Object)) {
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
		}
		return value;
	}

	public static string new_prefs()
	{
		return Path.Combine(Path.GetTempPath(), "game_test_" + Guid.NewGuid().ToString("N") + ".prefs");
	}

	/// <summary>
	/// A prefs file holding the given keys and values (int or string), as an earlier run left it.
	/// </summary>
	public static string prefs_with(params object[] keys_values)
	{
		string file = new_prefs();
		Host.Reset(file);
		for (int i = 0; i < keys_values.Length; i += 2) {
			if (keys_values[i + 1] is int) {
				PlayerPrefs.SetInt((string)keys_values[i], (int)keys_values[i + 1]);
			} else {
				PlayerPrefs.SetString((string)keys_values[i], (string)keys_values[i + 1]);
			}
		}
		return file;
	}

	public static void start(string prefs = null, bool with_server = true, string identifier = "com.mega.four", Action switches = null, string device = null)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", with_server ? server.url : "http://127.0.0.1:9");
		Environment.SetEnvironmentVariable("GAME_IDENTIFIER", identifier);
		foreach (var kept in first_values) {
			kept.Key.SetValue(null, copy(kept.Value));
		}
		MobileAds.TestFailLoads = false;
		Advertisement.TestShowResult = ShowResult.Finished;
		Advertisement.TestNeverReady = false;
		UnityPurchasing.TestPays = false;
		UnityPurchasing.TestFailInitialize = false;
		SystemInfo.deviceUniqueIdentifier = device ?? Guid.NewGuid().ToString("N");
		Host.DeviceManufacturer = "Google";
		Host.DeviceModel = "Pixel 3";
		Time.timeScale = 1;
		if (switches != null) {
			switches();
		}
		output = new StringWriter();
		Console.SetOut(output);
		program.start(prefs ?? new_prefs());
		Host.Frame();
	}

	public static void wait(float seconds)
	{
		Host.Wait(seconds);
	}

	public static void click(string path)
	{
		Assert.True(Host.Click(path), "not clickable: " + path);
		Host.Frame();
	}

	public static GameObject find(string path)
	{
		return GameObject.Find(path);
	}

	public static string text(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	public static string label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// The text of the newest message popup.
	/// </summary>
	public static string message()
	{
		GameObject popup = GameObject.Find("Canvas/message_popup(Clone)");
		return popup == null ? null : helper.get_child(popup, "message_txt").GetComponent<Text>().text;
	}
}
