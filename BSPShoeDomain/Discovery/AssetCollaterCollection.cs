/*
 * Typed list of IAssetCollater objects; DiscoveryQueue.Discover copies its contents into an
 * AssetCollaterDictionary keyed by asset type.
 */
using System.Collections;

namespace BSPShoeDomain.Discovery
{
	public class AssetCollaterCollection : CollectionBase
	{
		public IAssetCollater this[int index]
		{
			get { return (IAssetCollater) List[index]; }
			set {	List[index] = value; }
		}
		public void Add(IAssetCollater assetCollater)
		{
			List.Add(assetCollater);
		}
	}
}
