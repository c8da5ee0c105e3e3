/*
 * Fetches a numeric device ID from the server once and keeps it in PlayerPrefs, where 0 means no
 * ID yet. begin_async attaches a device component to the game controller's object only when no ID
 * is stored. Its Start runs the request through server_v1.request, and the callback stores the
 * decoded ID and removes the component.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class device: MonoBehaviour
{
	const string DEVICE_ID = "DEVICE_ID";
	static bool is_need_get_device_id
	{
		get { return PlayerPrefs.GetInt(DEVICE_ID, 0) == 0; }
	}

	//===========================
	public static int ID
	{
		get { return PlayerPrefs.GetInt(DEVICE_ID, 0); }
		set { PlayerPrefs.SetInt(DEVICE_ID, value); }
	}
	//===========================
	IEnumerator get_device_id_sync()
	{
		print("BEGIN " + MethodBase.GetCurrentMethod().Name + " SYNC");

		string url_more = "api/device_id";
		Dictionary<string, string> list_params = new Dictionary<string, string>();

		//=================REQUEST

		StartCoroutine(server_v1.request(url_more, list_params, (request_result rr) =>
				{
					if (rr.is_success)
					{
						helper.LOG_EDITOR(rr.data);

						// DO SUCCESS
						api_result ar = JsonUtility.FromJson<api_result>(rr.data);

						if (ar.is_success)
						{
							// The payload is base64 text that is decoded and then parsed as an
							// int; int.Parse throws if the text is not a whole number.
							ID = int.Parse(helper.decode64(ar.data));
							helper.LOG_EDITOR("DEVICE ID: " + ID);
						} else
						{
							print("DATA FAILURE");
						}

					} else
					{
						//Log those request fail

						if (helper.is_editor)
						{
							helper.LOG_EDITOR(MethodBase.GetCurrentMethod().Name + " FAILURE " + rr.data);
						}
					}

					// This runs on success and failure alike, so the component is removed once the
					// request finishes.
					Destroy(this.gameObject.GetComponent<device>());
				}));


		yield return null;
	}

	public static void begin_async()
	{
		if (is_need_get_device_id)
		{
			game_controller.instance().gameObject.AddComponent<device>();
		} else
		{
			print("DEVICE ID done");
		}
	}

	void Start()
	{
		StartCoroutine(get_device_id_sync());
	}
}
