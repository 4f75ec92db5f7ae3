// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
namespace GameSparks.Core
{
	public class GSTypedResponse
	{
		protected readonly GSData response;

		public GSTypedResponse(GSData response) { this.response = response; }

		public bool HasErrors { get { return Errors != null; } }

		public GSData Errors { get { return response.GetGSData("error"); } }

		public GSData ScriptData { get { return response.GetGSData("scriptData") ?? new GSData(); } }
	}
}
