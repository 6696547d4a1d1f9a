/*
 * Holds the one process-wide AssetCache, so every BSPInfo shares a single discovery cache.
 */
namespace BSPShoeDomain
{
	public class Global
	{
		private static AssetCache _AssetCache = new AssetCache();

		public static AssetCache AssetCache
		{
			get
			{
				return _AssetCache;
			}
		}
	}
}
