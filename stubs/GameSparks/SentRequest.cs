// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System.Collections.Generic;

namespace GameSparks.StandIn
{
	public class SentRequest
	{
		public string Type;
		public string EventKey;
		public Dictionary<string, object> Attributes;
	}
}
