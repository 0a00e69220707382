// Stand-in for the real server's copy of the game's tables: the client's own data file
// (Resources/PlanData/ProtoDataMgr.json beside the program, which src/ ships), read where the real server answers
// with what a table names (an achievement step's reward, a port slot's cost kind and stock, a price or gain), so that
// the stand-in has no such values of its own.
using System;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public static class PlanData
	{
		static readonly JsonElement s_Tables = Read();

		/// <summary>
		/// A table of the data file by its field name.
		/// </summary>
		public static JsonElement Table(string name)
		{
			return s_Tables.GetProperty(name);
		}

		/// <summary>
		/// The row of a dictionary table (its keys and values lists) under the key.
		/// </summary>
		public static JsonElement Row(string name, int key)
		{
			JsonElement row;
			if (!TryRow(name, key, out row))
				throw new ArgumentException(name + " has no row " + key);
			return row;
		}

		/// <summary>
		/// False where the dictionary table has no row under the key.
		/// </summary>
		public static bool TryRow(string name, int key, out JsonElement row)
		{
			JsonElement table = Table(name);
			int index = 0;
			foreach (JsonElement k in table.GetProperty("keys").EnumerateArray())
			{
				if (k.GetInt32() == key)
				{
					row = table.GetProperty("values")[index];
					return true;
				}
				index++;
			}
			row = default(JsonElement);
			return false;
		}

		static JsonElement Read()
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "PlanData", "ProtoDataMgr.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				return doc.RootElement.GetProperty("ProtoDataMgr").Clone();
		}
	}
}
