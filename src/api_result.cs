using System;

/// <summary>
/// The server's answer inside a successful request: its own success flag and its data.
/// </summary>
[Serializable]
public class api_result {
	public bool is_success;
	public string data;
}
