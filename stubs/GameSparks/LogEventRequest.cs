// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
	{
		public LogEventRequest SetEventKey(string eventKey)
		{
			this.eventKey = eventKey;
			return this;
		}

		public LogEventRequest SetEventAttribute(string key, string value)
		{
			attributes[key] = value;
			return this;
		}

		public LogEventRequest SetEventAttribute(string key, long value)
		{
			attributes[key] = value;
			return this;
		}
	}
}
