using UnityEngine;

public class coin_rotator: MonoBehaviour
{
	private float time;
	private float angle_rotate = 60;
	private float time_beat = 0.3f;
	private int count = 0;

	// Use this for initialization
	private void Start()
	{
		time = Time.time;
	}

	// Update is called once per frame
	private void Update()
	{
		// Steps in fixed 60-degree jumps every 0.3 s instead of smooth rotation.
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			this.gameObject.transform.Rotate(new Vector3(0, angle_rotate, 0));

			count++;

			// After every sixth step (a full 360 degrees) the timer is pushed one second ahead,
			// pausing about 1.3 s before the next turn.
			if (count % 6 == 0)
			{
				time++;
			}
		}
	}
}
