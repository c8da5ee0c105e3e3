using System.Collections.Generic;


public partial class string_localized
{
	/// <summary>
	/// Static, so one selection is shared by the whole game; LANGUAGE_INIT sets it to the selected
	/// language's code.
	/// </summary>
	public static string language_selected;

	private static string SETTING_LANGUAGE = "SETTING_LANGUAGE";

	public static List<language_obj> LIST_LANGUAGE_OBJ;

	private const string EN = "English";

	private const string RU = "Russian";

	private const string PO = "Portuguese";

	private const string VN = "Vietnamese";

	private const string TR = "Turkish";

	private const string DE = "German";

	private const string FR = "French";

	private const string ES = "Spanish";

	private const string KR = "Korean";

	private const string JP = "Japanese";

	/// <summary>
	/// Both Chinese scripts get separate names, so each counts as its own language.
	/// </summary>
	private const string CN = "ChineseSimplified";

	private const string TW = "ChineseTraditional";

	private const string IT = "Italian";

	private const string ID = "Indonesian";
}
