/*
 * Maps texture names to Texture objects, keyed by Texture.Name when added. Add throws on a
 * duplicate name, and the indexer returns null for a missing one.
 */
using System.Collections;

namespace BSPShoeDomain
{
	public class TextureDictionary : DictionaryBase
	{
		public Texture this[string name]
		{
			get { return (Texture) Dictionary[name]; }
			set { 	Dictionary[name] = value;	}
		}

		public void Add(Texture texture)
		{
			Dictionary.Add(texture.Name, texture);
		}

		public bool Contains(string textureName)
		{ return Dictionary.Contains(textureName); }

		public ICollection Values()
		{ return Dictionary.Values; }
	}
}
