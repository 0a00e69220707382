// Stands in for SimpleJSON's JSONNode: a parsed JSON value read by index or by name. A missing
// item reads as null; a node converts to its text, so numbers are read with int.Parse.
namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } }

        public virtual JSONNode this[string aKey] { get { return null; } }

        public virtual int Count { get { return 0; } }

        public virtual string Value { get { return string.Empty; } }

        public int AsInt { get { int v; int.TryParse(Value, out v); return v; } }

        public JSONArray AsArray { get { return this as JSONArray; } }

        public JSONClass AsObject { get { return this as JSONClass; } }

        public static JSONNode Parse(string aJSON)
        {
            return JSON.Parse(aJSON);
        }

        public static implicit operator string(JSONNode d)
        {
            return ReferenceEquals(d, null) ? null : d.Value;
        }
    }
}
