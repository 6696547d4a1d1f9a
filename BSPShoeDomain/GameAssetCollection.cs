/*
 * Typed list of IGameAsset objects; AddRange appends through InnerList, so CollectionBase's insert
 * hooks and type checks do not run.
 */
using System.Collections;

namespace BSPShoeDomain
{
	public class GameAssetCollection : CollectionBase
	{
		public IGameAsset this[int i]
		{
			get
			{
				return (IGameAsset)List[i];
			}
			set
			{
				List[i] = value;
			}
		}

		public void Add(IGameAsset gameAsset)
		{
			List.Add(gameAsset);
		}

		public void AddRange(ICollection gameAssets)
		{
			InnerList.AddRange(gameAssets);
		}
	}
}
