// Stand-in for Photon's ExitGames.Client.Photon.Hashtable, the type of custom properties: a
// dictionary whose indexer gives null for a missing key.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { return TryGetValue(key, out object value) ? value : null; }
			set { base[key] = value; }
		}

		// SetCustomProperties: the new pairs replace the old ones, and a null value removes its key.
		internal void Merge(Hashtable from)
		{
			if (from == null) return;
			foreach (var pair in from)
				if (pair.Value == null) Remove(pair.Key); else base[pair.Key] = pair.Value;
		}
	}
}
