/*
 * Keys IGameAsset objects by Name. Add, and so AddRange, throws on a name already present, and
 * items added earlier in that range stay added. The indexer setter overwrites instead.
 */
using System;
using System.Collections;

namespace BSPShoeDomain
{
	public class GameAssetDictionary : DictionaryBase
	{
		public IGameAsset this[string name]
		{
			get
			{
				return (IGameAsset)Dictionary[name];
			}
			set
			{
				Dictionary[name] = value;
			}
		}

		public ICollection Values
		{
			get
			{
				return Dictionary.Values;
			}
		}

		public void Add(IGameAsset gameAsset)
		{
			Dictionary.Add(gameAsset.Name, gameAsset);
		}

		public void AddRange(ICollection gameAssets)
		{
			foreach (IGameAsset gameAsset in gameAssets)
			{
				Add(gameAsset);
			}
		}

		public bool Contains(string name)
		{
			return (Dictionary.Contains(name));
		}
	}
}
