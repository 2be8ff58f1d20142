/**
 * 
 * 变现类的语言支持
 * 
**/
using System;
using Commons.Util;

public class Languages
{
    // begin-------------------------------key all lower---------------------------------
    private const string BUTTON             = "button";
    private const string HINT               = "hint";
    private const string CLOSE              = "close";
    private const string MAINTAIN           = "maintain";
    private const string DOWNLOADING        = "downloading";
    // end-------------------------------key all lower-----------------------------------

    public Languages()
    {

    }

    /// <summary>
    /// Shared by every accessor; it stays empty until Initialize receives a non-null buffer, and a
    /// null buffer leaves any earlier content untouched.
    /// </summary>
    static Config m_Config = new Config();

    public static void Initialize(byte[] buffer)
    {
        if (buffer == null)
        {
            return;
        }

        m_Config.InitializeFromBuffer(buffer);
    }

    /// <summary>
    /// Returns default(T) when the key is missing or its value is empty, and only otherwise passes
    /// the text to the transformer.
    /// </summary>
    static T Get_impl<T>(string key)
    {
        string value = m_Config.Get(key);
        if (string.IsNullOrEmpty(value))
        { // 没读到默认返回0
            return default(T);
        }
        return PropertyTransformerFactory.Transform<T>(value);
    }

    public static object Get(string key, Type type)
    {
        // Unlike Get_impl there is no empty check here, so a missing key's value goes straight to
        // the transformer.
        string value = m_Config.Get(key);
        return PropertyTransformerFactory.Transform(value, type);
    }

    public static string Button
    {
        // Picks the entry at Runtimes.LanguageIndex: with "A;B", index 1 yields "B", while index 2
        // falls past the array and yields an empty string.
        get { string[] strs = Get_impl<string>(BUTTON).Split(';'); return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty; }
    }

    public static string Hint
    {
        get { string[] strs = Get_impl<string>(HINT).Split(';'); return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty; }
    }

    public static string Close
    {
        get { string[] strs = Get_impl<string>(CLOSE).Split(';'); return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty; }
    }

    public static string Maintain
    {
        get { string[] strs = Get_impl<string>(MAINTAIN).Split(';'); return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty; }
    }

    public static string Downloading
    {
        get { string[] strs = Get_impl<string>(DOWNLOADING).Split(';'); return Runtimes.LanguageIndex < strs.Length ? strs[Runtimes.LanguageIndex] : string.Empty; }
    }
}
