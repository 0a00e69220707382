// Stands in for the single-file SimpleJson library: DeserializeObject and TryDeserializeObject,
// handing the parsing on to System.Text.Json. Objects come back as JsonObject, arrays as
// JsonArray, whole numbers as long, other numbers as double, then string, bool and null.
// (All in one file as in the library; a JsonArray.cs here would clash with SimpleJSON/JSONArray.cs
// where paths are compared without case.)
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
    }

    public class JsonArray : List<object>
    {
    }

    public static class SimpleJson
    {
        public static object DeserializeObject(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return ToObject(doc.RootElement);
            }
        }

        public static bool TryDeserializeObject(string json, out object obj)
        {
            try
            {
                obj = DeserializeObject(json);
                return true;
            }
            catch (JsonException)
            {
                obj = null;
                return false;
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj[property.Name] = ToObject(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.Add(ToObject(item));
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long l;
                    if (element.TryGetInt64(out l))
                        return l;
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
