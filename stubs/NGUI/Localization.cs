// Stand-in for NGUI's Localization (the NGUI library is not rebuilt): keeps the current language and the
// known languages; no localization file is read, so the only known language is English unless set.
public static class Localization
{
    static string current = "English";

    public static string[] knownLanguages { get; set; } = { "English" };

    public static string language
    {
        get { return current; }
        set { if (!string.IsNullOrEmpty(value)) current = value; }
    }
}
