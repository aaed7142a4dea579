// Stand-in for NGUI's Localization (the NGUI library is not rebuilt): keeps the current language in
// PlayerPrefs (key "Language"), as NGUI does, so a pick is read back on the next start, and the known
// languages; no localization file is read, so the only known language is English unless set.
using UnityEngine;

public static class Localization
{
    public static string[] knownLanguages { get; set; } = { "English" };

    public static string language
    {
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { if (!string.IsNullOrEmpty(value)) PlayerPrefs.SetString("Language", value); }
    }
}
