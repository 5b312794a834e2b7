/*
 * JSON conversion shared by the program. All calls use one options object, with case-insensitive
 * property names and relaxed escaping, so Chinese text is written unescaped.
 */
using System.Text.Encodings.Web;
using System.Text.Json;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// Json转换
    /// </summary>
    public static class JsonHelper
    {
        private static readonly JsonSerializerOptions _Options = new()
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            PropertyNameCaseInsensitive = true,
        };

        /// <summary>
        /// Json转对象，空内容为默认值
        /// </summary>
        public static T To<T>(string json)
        {
            // Null, empty or whitespace input gives default (null for classes) without calling the
            // serializer; malformed JSON throws JsonException.
            return string.IsNullOrWhiteSpace(json) ? default : JsonSerializer.Deserialize<T>(json, _Options);
        }

        public static T To<T>(byte[] buffer)
        {
            // The byte overload treats a null or zero-length buffer the same way.
            return buffer == null || buffer.Length == 0 ? default : JsonSerializer.Deserialize<T>(buffer, _Options);
        }

        public static string ToJsonString(this object obj)
        {
            return JsonSerializer.Serialize(obj, _Options);
        }
    }
}
