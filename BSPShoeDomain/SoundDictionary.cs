/*
 * Maps sound names to Sound objects, keyed by Sound.Name when added. Add throws if that name is
 * already present.
 */
using System.Collections;

namespace BSPShoeDomain
{
	public class SoundDictionary : DictionaryBase
	{
		public Sound this[string name]
		{
			get { return (Sound) Dictionary[name]; }
			set { 	Dictionary[name] = value;	}
		}

		public void Add(Sound sound)
		{
			Dictionary.Add(sound.Name, sound);
		}

		public bool Contains(string soundName)
		{ return Dictionary.Contains(soundName); }

		public ICollection Values()
		{ return Dictionary.Values; }
	}
}
