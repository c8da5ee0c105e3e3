/// <summary>
/// A language's name and its code.
/// </summary>
public class language_obj {
	public string name;
	public string code;

	public language_obj(string name, string code) {
		this.name = name;
		this.code = code;
	}
}
