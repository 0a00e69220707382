// Stands in for SimpleJSON's JSONArray: the items of a JSON array in order.
using System.Collections.Generic;

namespace SimpleJSON
{
    public class JSONArray : JSONNode
    {
        List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return null;
                return m_List[aIndex];
            }
        }

        public override int Count { get { return m_List.Count; } }

        public void Add(JSONNode aItem)
        {
            m_List.Add(aItem);
        }
    }
}
