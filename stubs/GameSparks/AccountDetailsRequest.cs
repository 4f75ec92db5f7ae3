// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
	{
	}
}
