/*
 * Posts a form to the game server and hands the outcome to a callback. request is a coroutine that
 * adds device and app fields to the caller's dictionary and waits for the WWW post. It then fills
 * a request_result with the body or the error text and logs how long the call took.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class server_v1 : MonoBehaviour
{
	/// <summary>
	/// The environment variable is read on each access, and a fixed fallback is used when it is
	/// unset.
	/// </summary>
	static string SERVER_URL { get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://game-server.example"; } }

	//从協同程序獲得數據的方式
	public static IEnumerator request(string url_more, Dictionary<string, string> list_params, request_callback rc)
	{
		string device_unique_identifier = SystemInfo.deviceUniqueIdentifier;
		// These fields go into the caller's dictionary, so passing one that already holds any of
		// these keys makes Add throw.
		list_params.Add("device_unique_identifier", device_unique_identifier);

		list_params.Add("device_id", helper.encode64(device.ID.ToString()));

		list_params.Add("game_id_bundle", Application.identifier);

		int os_id = 1;
		list_params.Add("os_id", os_id.ToString());

		//Outcome
		request_result rr = new request_result(false, string.Empty);
		rr.begin_tracking_time();

		string url = string.Format("{0}/{1}", SERVER_URL, url_more);
		Debug.Log(url);

		WWWForm form = new WWWForm();
		// Fill data
		foreach (KeyValuePair<string, string> data in list_params)
		{
			form.AddField(data.Key, data.Value);
		}
		WWW www = new WWW(url, form);

		yield return www;

		//Lúc quay về ghi nhận lại thời gian
		rr.end_tracking_time();

		// Success only means the transport reported no error; any status inside the body is left
		// for the callback to check.
		if (string.IsNullOrEmpty(www.error))
		{
			rr.is_success = true;
			rr.data = www.text;
		} else
		{
			rr.is_success = false;
			rr.data = www.error;
		}
		www.Dispose();


		rc(rr);
	}

}

public delegate void request_callback(request_result rr);

public class request_result
{
	public bool is_success;
	public string data;
	private DateTime time_begin = DateTime.MinValue, time_end = DateTime.MaxValue;

	public request_result(bool is_success, string data)
	{
		this.is_success = is_success;
		this.data = data;
	}

	public void begin_tracking_time()
	{
		time_begin = DateTime.Now;
	}

	public void end_tracking_time()
	{
		time_end = DateTime.Now;


		Debug.Log("API request: " + ((time_end - time_begin).TotalSeconds).ToString("F2") + "s");
	}
}
