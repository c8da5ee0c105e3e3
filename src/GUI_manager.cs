/*
 * Keeps a single GUI_manager in the static Instance property: the first one to wake stores itself
 * there, and any later copy destroys its own game object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GUI_manager : MonoBehaviour {

	//--------------------------------------GET SET
	public static GUI_manager Instance { get; private set; }

	//--------------------------------------MONOBEHAVIOUR
	void Awake() {
		if (Instance == null) {			
			Instance = this;
		} else if (Instance!=null) {
			Destroy (gameObject);
		}
	}

    // Use this for initialization
    void Start () {
    }
}
