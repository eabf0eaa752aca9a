/// <summary>
/// Small string helpers used by the skin loader.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// The first n characters, or the whole string when it is shorter.
    /// </summary>
    public static string GetFirst(this string text, int n)
    {
        if (text.Length <= n)
        {
            return text;
        }

        return text.Substring(0, n);
    }
}
