// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
	{
		public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode)
		{
			attributes["leaderboardShortCode"] = shortCode;
			return this;
		}

		public LeaderboardDataRequest SetOffset(long offset)
		{
			attributes["offset"] = offset;
			return this;
		}

		public LeaderboardDataRequest SetEntryCount(long entryCount)
		{
			attributes["entryCount"] = entryCount;
			return this;
		}
	}
}
