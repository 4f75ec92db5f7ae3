// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
	public class ChangeUserDetailsResponse : GSTypedResponse
	{
		public ChangeUserDetailsResponse(GSData response) : base(response) { }
	}
}
