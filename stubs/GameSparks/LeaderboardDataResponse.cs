// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class LeaderboardDataResponse : GSTypedResponse
	{
		public LeaderboardDataResponse(GSData response) : base(response) { }

		public GSEnumerable<_LeaderboardData> Data
		{
			get
			{
				List<_LeaderboardData> list = new List<_LeaderboardData>();
				List<GSData> entries = response.GetGSDataList("data");
				if (entries != null)
					foreach (GSData entry in entries) list.Add(new _LeaderboardData(entry));
				return new GSEnumerable<_LeaderboardData>(list);
			}
		}

		public class _LeaderboardData : GSTypedResponse
		{
			public _LeaderboardData(GSData data) : base(data) { }

			public long? Rank { get { return response.GetLong("rank"); } }

			public string UserName { get { return response.GetString("userName"); } }

			public GSData ExternalIds { get { return response.GetGSData("externalIds"); } }

			public long? GetNumberValue(string name) { return response.GetLong(name); }
		}
	}
}
