/*
 * Typed list of IAssetFile objects, read back through a casting indexer.
 */
using System.Collections;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class AssetFileCollection : CollectionBase
	{
		public IAssetFile this[int index]
		{
			get { return (IAssetFile) List[index]; }
			set {	List[index] = value; }
		}
		public void Add(IAssetFile assetFile)
		{
			List.Add(assetFile);
		}

		/// <summary>
		/// Appends straight to InnerList, so the incoming items skip the List wrapper's insert
		/// hooks.
		/// </summary>
		public void AddRange(AssetFileCollection assetFiles)
		{ InnerList.AddRange(assetFiles); }
	}
}
