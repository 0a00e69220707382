// Stands in for SimpleJSON's JSONData: a string, number or bool, kept as its text.
namespace SimpleJSON
{
    public class JSONData : JSONNode
    {
        string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public override string Value { get { return m_Data; } }
    }
}
