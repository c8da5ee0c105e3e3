/*
 * Grows the object's x and y scale from scale_begin toward scale_end in equal steps, one per beat.
 * After time_duration it snaps to unit scale and removes itself.
 */
using UnityEngine;

public class effect_zoom: MonoBehaviour
{
	private float time;
	private float time_begin;
	private float time_beat = 0.02f;
	public float time_duration = 0.5f;
	private float amount_change, amount_zoom;
	public float scale_begin;
	public float scale_end = 1.2f;

	// Use this for initialization
	private void Start()
	{
		time = Time.time;
		time_begin = Time.time;

		// The step count is duration over beat: 0.5 / 0.02 = 25, so zooming from 1 to 1.2 adds
		// 0.008 per step.
		amount_change = time_duration / time_beat;
		amount_zoom = (scale_end - scale_begin) / amount_change;

		this.gameObject.transform.localScale = new Vector3(scale_begin, scale_begin, 1);
	}

	// Update is called once per frame
	private void Update()
	{
		if (Time.time - time > time_beat)
		{
			time = Time.time;

			this.gameObject.transform.localScale += new Vector3(amount_zoom, amount_zoom, 0);
		}

		if (Time.time - time_begin > time_duration)
		{
			this.gameObject.transform.localScale = Vector3.one;
			Destroy(gameObject.GetComponent<effect_zoom>());
		}
	}
}
