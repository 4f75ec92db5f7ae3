// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
namespace GameSparks.Api.Messages
{
	internal static class StandInMessages
	{
	}
}
