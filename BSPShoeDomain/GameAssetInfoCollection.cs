/*
 * Holds completed discovery results for AssetCache. Find is a linear scan that returns the first
 * entry whose queue's discoverer collection Equals the given one, or null if none does.
 */
using System;
using System.Collections;
using BSPShoeDomain.Discovery;

namespace BSPShoeDomain
{
	public class GameAssetInfoCollection : CollectionBase
	{
		public GameAssetInfo this[int index]
		{
			get
			{
				return (GameAssetInfo)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public void Add(GameAssetInfo gameAssetInfo)
		{
			List.Add(gameAssetInfo);
		}


		public GameAssetInfo Find(DiscovererCollection discoverers)
		{
			foreach (GameAssetInfo gameAssetInfo in List)
			{
				if (gameAssetInfo.DiscoveryQueue.Discoverers.Equals(discoverers))
				{
					return gameAssetInfo;
				}
			}
			return null;
		}
	}
}
