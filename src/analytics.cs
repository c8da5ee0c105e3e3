using UnityEngine;

/// <summary>
/// Game events. No analytics service is in reach, so each event is written to the log.
/// </summary>
public class analytics {
	public static void UI(string action, string refer, string value) { log("UI", action, refer, value); }
	public static void ADS(string action) { log("ADS", action); }
	public static void ADS(string type, string network, string value) { log("ADS", type, network, value); }
	public static void FRAUD(string action, string refer, string value) { log("FRAUD", action, refer, value); }
	public static void BUG(string action, string refer, string value) { log("BUG", action, refer, value); }
	public static void MARKETING(string id_bundle) { log("MARKETING", id_bundle); }
	public static void FINANCIAL(string action, string refer, string value) { log("FINANCIAL", action, refer, value); }

	static void log(string category, params string[] values) {
		Debug.Log("ANALYTICS " + category + ": " + string.Join("|", values));
	}
}
