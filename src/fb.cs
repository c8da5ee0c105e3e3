using System;
using UnityEngine;

public class fb : MonoBehaviour {
	/// <summary>
	/// Opens Facebook's share page for the link.
	/// </summary>
	public void share(string link) {
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + Uri.EscapeDataString(link));
	}

	public void OpenFacebookPage() {
		Application.OpenURL(constants.URL_PAGE_FB);
	}
}
