using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class destroy_after_seconds: MonoBehaviour
{
	public float seconds_wait = 1f;

	private IEnumerator destroy_after_time()
	{
		// Uses scaled time, so a time scale of 0 delays destruction indefinitely.
		yield return new WaitForSeconds(seconds_wait);

		Destroy(gameObject);
	}

	// Use this for initialization
	private void Start()
	{
		StartCoroutine(destroy_after_time());
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
