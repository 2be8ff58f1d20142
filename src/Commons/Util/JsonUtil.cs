using LitJson;

namespace Commons.Util
{
    /// <summary>
    /// Public fields by name, static ones included; unknown keys are skipped.
    /// </summary>
    public static class JsonUtil
    {
        public static string ObjectToJson(object obj)
        {
            return JsonMapper.ToJson(obj);
        }

        public static T JsonToObject<T>(string json)
        {
            return JsonMapper.ToObject<T>(json);
        }
    }
}
