// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class AccountDetailsResponse : GSTypedResponse
	{
		public AccountDetailsResponse(GSData response) : base(response) { }

		public string DisplayName { get { return response.GetString("displayName"); } }

		public string UserId { get { return response.GetString("userId"); } }

		public long? Currency1 { get { return response.GetLong("currency1"); } }

		public GSData VirtualGoods { get { return response.GetGSData("virtualGoods"); } }
	}
}
