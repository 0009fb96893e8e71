// Stand-in for the SimpleJSON library: the members RefDirect calls, handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
    }

    public class JSONNode
    {
        readonly JsonElement element;
        public JSONNode(JsonElement element) { this.element = element; }
        public int Count => element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0;
        public JSONNode this[int index] => new JSONNode(element[index]);
        /// <summary>
        /// A missing key throws here; SimpleJSON returns a placeholder node.
        /// </summary>
        public JSONNode this[string key] => new JSONNode(element.GetProperty(key));
        public string Value => element.ValueKind == JsonValueKind.String ? element.GetString() : element.ToString();
    }
}
