using System;

/// <summary>
/// The server's UTC time, as api/UTC_time sends it.
/// </summary>
[Serializable]
public class date {
	public int year;
	public int month;
	public int day;
	public int hour;
	public int minute;
	public int second;

	public DateTime local() {
		return new DateTime(year, month, day, hour, minute, second, DateTimeKind.Utc).ToLocalTime();
	}
}
