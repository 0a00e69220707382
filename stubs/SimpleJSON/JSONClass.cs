// Stands in for SimpleJSON's JSONClass: the members of a JSON object by name.
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONClass : JSONNode
    {
        Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode node;
                if (m_Dict.TryGetValue(aKey, out node))
                    return node;
                return null;
            }
        }

        public override int Count { get { return m_Dict.Count; } }

        public void Add(string aKey, JSONNode aItem)
        {
            m_Dict[aKey] = aItem;
        }
    }
}
