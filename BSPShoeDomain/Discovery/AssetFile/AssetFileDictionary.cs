/*
 * Maps asset names to IAssetFile objects; the indexer returns null for a missing name, while Add
 * throws on a duplicate.
 */
using System.Collections;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class AssetFileDictionary : DictionaryBase
	{
		public IAssetFile this[string name]
		{
			get { return (IAssetFile) Dictionary[name]; }
			set {	Dictionary[name] = value;	}
		}

		public bool Contains(string name)
		{ return Dictionary.Contains(name); }

		public void Add(string assetName, IAssetFile assetFile)
		{ Dictionary.Add(assetName, assetFile); }
	}
}
