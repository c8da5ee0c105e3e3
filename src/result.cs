/// <summary>
/// Pairs a success flag with a message, defaulting to failure and empty text.
/// </summary>
public class result
{
    public bool is_success;
    public string message;

    public result(bool is_success = false, string message = "")
    {
        this.is_success = is_success;
        this.message = message;
    }
}
