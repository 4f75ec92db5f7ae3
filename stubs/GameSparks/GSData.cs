// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace GameSparks.Core
{
	public class GSData
	{
		protected readonly Dictionary<string, object> data;

		public GSData() { data = new Dictionary<string, object>(); }

		public GSData(IDictionary<string, object> data) { this.data = new Dictionary<string, object>(data); }

		public string JSON { get { return JsonSerializer.Serialize(Plain(data)); } }

		public override string ToString() { return JSON; }

		public string GetString(string key)
		{
			object v;
			return data.TryGetValue(key, out v) && v != null ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
		}

		public int? GetInt(string key) { return (int?)Number(key); }

		public long? GetLong(string key) { return (long?)Number(key); }

		public float? GetFloat(string key) { return (float?)Number(key); }

		public long? GetNumber(string key) { return (long?)Number(key); }

		public GSData GetGSData(string key)
		{
			object v;
			data.TryGetValue(key, out v);
			if (v is GSData) return (GSData)v;
			if (v is IDictionary<string, object>) return new GSData((IDictionary<string, object>)v);
			return null;
		}

		public List<GSData> GetGSDataList(string key)
		{
			object v;
			data.TryGetValue(key, out v);
			if (v is List<GSData>) return (List<GSData>)v;
			if (!(v is IEnumerable) || v is string) return null;
			List<GSData> list = new List<GSData>();
			foreach (object x in (IEnumerable)v)
				list.Add(x as GSData ?? new GSData((IDictionary<string, object>)x));
			return list;
		}

		decimal? Number(string key)
		{
			object v;
			if (!data.TryGetValue(key, out v) || v == null) return null;
			return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
		}

		static object Plain(object v)
		{
			if (v is GSData) return Plain(((GSData)v).data);
			if (v is IDictionary<string, object>)
			{
				Dictionary<string, object> d = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> kv in (IDictionary<string, object>)v) d[kv.Key] = Plain(kv.Value);
				return d;
			}
			if (v is IEnumerable && !(v is string))
			{
				List<object> l = new List<object>();
				foreach (object x in (IEnumerable)v) l.Add(Plain(x));
				return l;
			}
			return v;
		}
	}
}
