/**
 * 
 * 启动配置 runtime.config
 * 
**/
using System.Collections.Generic;
using Commons.Util;

public class Runtimes
{
    // begin-------------------------------key all lower---------------------------------
    private const string ADDRESS            = "address";
    private const string CHANNEL            = "channel";
    private const string SKIPLOGO           = "skiplogo";
    private const string SKIPLOGIC          = "skiplogic";
    private const string LANGUAGES          = "languages";
    private const string DEFAULTLANGUAGE    = "defaultlanguage";
    // end-------------------------------key all lower-----------------------------------

    static Config m_Config = new Config();

    public static void Initialize(byte[] buffer)
    {
        if (buffer == null)
        {
            return;
        }

        m_Config.InitializeFromBuffer(buffer);
    }

    static T Get_impl<T>(string key)
    {
        string value = m_Config.Get(key);
        return string.IsNullOrEmpty(value) ? default(T) : PropertyTransformerFactory.Transform<T>(value);
    }

    // 地址服务器
    public static string Address { get { return Get_impl<string>(ADDRESS); } }

    // 渠道
    public static int Channel { get { return Get_impl<int>(CHANNEL); } }

    public static bool SkipLogo { get { return Get_impl<bool>(SKIPLOGO); } }

    public static bool SkipLogic { get { return Get_impl<bool>(SKIPLOGIC); } }

    public static string DefaultLanguage { get { return Get_impl<string>(DEFAULTLANGUAGE); } }

    // ;分隔
    public static List<string> Languages { get { return new List<string>((Get_impl<string>(LANGUAGES) ?? string.Empty).Split(';')); } }

    // RuntimeUtil.Language 在 Languages 中的序号
    public static int LanguageIndex { get { return Languages.IndexOf(RuntimeUtil.Language); } }
}
