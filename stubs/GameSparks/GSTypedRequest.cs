// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System;
using System.Collections.Generic;
using GameSparks.StandIn;

namespace GameSparks.Core
{
	public abstract class GSTypedRequest<IN, OUT> where IN : GSTypedRequest<IN, OUT> where OUT : GSTypedResponse
	{
		internal readonly Dictionary<string, object> attributes = new Dictionary<string, object>();
		internal string eventKey;

		public IN SetScriptData(GSRequestData scriptData)
		{
			attributes["scriptData"] = scriptData;
			return (IN)this;
		}

		public void Send(Action<OUT> callback)
		{
			GSData reply = StandInBackend.Answer(GetType().Name, eventKey, attributes);
			callback((OUT)Activator.CreateInstance(typeof(OUT), reply));
		}
	}
}
