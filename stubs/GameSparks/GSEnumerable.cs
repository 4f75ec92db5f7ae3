// Stand-in for the GameSparks SDK and back end, written from the game's calls (not the SDK's code).
using System.Collections;
using System.Collections.Generic;

namespace GameSparks.Core
{
	public class GSEnumerable<T> : IEnumerable<T>
	{
		readonly List<T> items;

		public GSEnumerable(List<T> items) { this.items = items; }

		public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}
}
