using UnityEngine;

public class destroy_when_inactive: MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnDisable()
	{
		// Deactivating the object or disabling this component destroys the whole object.
		Destroy(gameObject);
	}
}
