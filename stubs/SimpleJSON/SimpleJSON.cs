// Stand-in for the SimpleJSON library (not served by NuGet): JSON.Parse and a node read by key and
// index, on System.Text.Json. A missing key or index gives an empty node.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text)
        {
            return new JSONNode(JsonDocument.Parse(text).RootElement);
        }
    }

    public class JSONNode
    {
        readonly JsonElement element;

        public JSONNode(JsonElement element) { this.element = element; }

        public JSONNode this[string key]
        {
            get
            {
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out JsonElement e) ? new JSONNode(e) : new JSONNode(default);
            }
        }

        public JSONNode this[int index]
        {
            get { return index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array ? new JSONNode(element[index]) : new JSONNode(default); }
        }

        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                int n = 0;
                if (element.ValueKind == JsonValueKind.Object) foreach (JsonProperty p in element.EnumerateObject()) n++;
                return n;
            }
        }

        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Undefined: case JsonValueKind.Null: return "";
                    default: return element.GetRawText();
                }
            }
        }

        public int AsInt
        {
            get { return int.TryParse(Value, out int v) ? v : (double.TryParse(Value, out double d) ? (int)d : 0); }
        }
    }
}
