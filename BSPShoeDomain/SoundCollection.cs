/*
 * Typed list of Sound objects, read back through a casting indexer.
 */
using System.Collections;

namespace BSPShoeDomain
{
	public class SoundCollection : CollectionBase
	{
		public Sound this[int index]
		{
			get { return (Sound) List[index]; }
			set {	List[index] = value; }
		}
		public void Add(Sound sound)
		{
			List.Add(sound);
		}
	}
}
