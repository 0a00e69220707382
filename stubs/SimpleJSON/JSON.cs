// Stands in for SimpleJSON's JSON.Parse, handing the parsing on to System.Text.Json. Text that
// is not JSON gives null, which the callers report as no response.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(aJSON))
                {
                    return ToNode(doc.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static JSONNode ToNode(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj.Add(property.Name, ToNode(property.Value));
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.Add(ToNode(item));
                    return array;
                case JsonValueKind.String:
                    return new JSONData(element.GetString());
                case JsonValueKind.Null:
                    return null;
                default:
                    return new JSONData(element.GetRawText());
            }
        }
    }
}
