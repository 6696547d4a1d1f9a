/*
 * Maps each AssetType to the single IAssetCollater that handles it, keyed by the collater's own
 * CollationAssetType.
 */
using System.Collections;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery
{
	public class AssetCollaterDictionary : DictionaryBase
	{
		public IAssetCollater this[AssetType assetType]
		{
			get { return (IAssetCollater) Dictionary[assetType]; }
			set { Dictionary[assetType] = value;	}
		}

		public bool Contains(AssetType assetType)
		{ return Dictionary.Contains(assetType); }

		/// <summary>
		/// Dictionary.Add throws when two collaters report the same CollationAssetType, so only one
		/// collater per type can be registered.
		/// </summary>
		public void Add(IAssetCollater assetCollater)
		{ Dictionary.Add(assetCollater.CollationAssetType, assetCollater); }

		public void AddRange(AssetCollaterCollection collaters)
		{
			foreach(IAssetCollater collater in collaters)
				this.Add(collater);
		}
	}
}
