using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery
{
	/// <summary>
	/// Discovers game assets in a particular asset source.
	/// </summary>
	public interface IDiscoverer
	{
		AssetAccess AssetAccess
		{
			get;
		}

		/// <summary>
		/// Files that failed during discovery. IAssetFile.Error is settable to record why.
		/// </summary>
		AssetFileCollection FilesWithErrors
		{
			get;
		}

		void FillCollaters(AssetCollaterDictionary collaters);
	}
}
