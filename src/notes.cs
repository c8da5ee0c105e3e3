using UnityEngine;

/// <summary>
/// Holds a text note set in the inspector.
/// </summary>
public class notes : MonoBehaviour
{
    public string note;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
