// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
namespace GameSparks.Core
{
	public class GSRequestData : GSData
	{
		public GSRequestData AddNumber(string key, int value)
		{
			data[key] = value;
			return this;
		}
	}
}
