using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery
{
	/// <summary>
	/// Gathers "produced" objects while discovering.
	/// </summary>
	public interface IAssetCollater
	{
		AssetType CollationAssetType 
		{
			get;
		}

		/// <summary>
		/// Receives discovered files of the kind named by CollationAssetType.
		/// </summary>
		void Collate(IAssetFile assetFile);
	}
}
