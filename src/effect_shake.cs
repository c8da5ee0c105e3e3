/*
 * Rocks the object around its z axis by one degree per beat, between about plus and minus ten
 * degrees, for three seconds. It then zeroes the rotation and removes itself.
 */
using UnityEngine;

public class effect_shake: MonoBehaviour
{
	private float time, time_begin;
	private float rest_time = 60;
	private float time_beat = 0.02f, time_duration = 3f;
	private float ROTATION_Z_MAX = 10;
	private bool direction_left = true;

	// Use this for initialization
	private void Start()
	{
		time = Time.time;
		time_begin = Time.time;
	}

	// Update is called once per frame
	private void Update()
	{
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			if (direction_left)
			{
				this.gameObject.transform.Rotate(new Vector3(0, 0, 1));

				// localEulerAngles.z reads 0 to 360, so a positive tilt is below 180 and a
				// negative tilt is above it. The swing reverses at 11 degrees, and at 349, where
				// 360 - z gives 11.
				if (this.gameObject.transform.localEulerAngles.z < 180)
				{
					if (this.gameObject.transform.localEulerAngles.z > ROTATION_Z_MAX)
					{
						direction_left = false;
					}
				}
			} else
			{
				this.gameObject.transform.Rotate(new Vector3(0, 0, -1));

				if (this.gameObject.transform.localEulerAngles.z > 180)
				{
					if (360 - this.gameObject.transform.localEulerAngles.z > ROTATION_Z_MAX)
					{
						direction_left = true;
					}
				}
			}
		}

		if (Time.time - time_begin > time_duration)
		{
			this.gameObject.transform.localEulerAngles = Vector3.zero;
			Destroy(gameObject.GetComponent<effect_shake>());
		}
	}
}
