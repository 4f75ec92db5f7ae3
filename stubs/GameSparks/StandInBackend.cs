// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System.Collections.Generic;
using GameSparks.Core;

namespace GameSparks.StandIn
{
	public static class StandInBackend
	{
		static readonly Dictionary<string, GSData> replies = new Dictionary<string, GSData>();

		public static List<SentRequest> Sent { get; } = new List<SentRequest>();

		public static void Reset()
		{
			replies.Clear();
			Sent.Clear();
		}

		public static void SetEventReply(string eventKey, GSData scriptData)
		{
			replies["LogEventRequest:" + eventKey] = new GSData(new Dictionary<string, object> { { "scriptData", scriptData } });
		}

		public static void SetEventError(string eventKey, string error)
		{
			replies["LogEventRequest:" + eventKey] = ErrorReply(error);
		}

		public static void SetReply<TRequest>(GSData responseData)
		{
			replies[typeof(TRequest).Name] = responseData;
		}

		/// <summary>
		/// Replies come from those set beforehand, not from the GameSparks service, and each
		/// request is recorded in Sent. A request with no reply set gets an empty GSData, so its
		/// response has no errors and empty ScriptData.
		/// </summary>
		internal static GSData Answer(string type, string eventKey, Dictionary<string, object> attributes)
		{
			Sent.Add(new SentRequest { Type = type, EventKey = eventKey, Attributes = new Dictionary<string, object>(attributes) });
			GSData reply;
			return replies.TryGetValue(type == "LogEventRequest" ? type + ":" + eventKey : type, out reply) ? reply : new GSData();
		}

		static GSData ErrorReply(string error)
		{
			return new GSData(new Dictionary<string, object> { { "error", new GSData(new Dictionary<string, object> { { "error", error } }) } });
		}
	}
}
