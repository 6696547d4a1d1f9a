using System.Collections;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class AssetFileComparer : IComparer
	{
		/// <summary>
		/// Orders directory (Development) files before pk3 (Full) files, then Base before Mod, then
		/// pk3 entries by archive path, then by relative name. Both arguments must be IAssetFile.
		/// </summary>
		public int Compare(object x, object y)
		{
			IAssetFile xAssetFile = x as IAssetFile;
			IAssetFile yAssetFile = y as IAssetFile;

			// Sort Dir (Development) before Pk3 (Full)
			if (xAssetFile.AssetAccess != yAssetFile.AssetAccess)
				return (xAssetFile.AssetAccess == AssetAccess.Development) ? -1 : 1;
			
			if (xAssetFile.RootDirType != yAssetFile.RootDirType)
				return (xAssetFile.RootDirType == RootDirType.Base) ? -1 : 1;

			// Only pk3 entries have an archive path to compare.
			if (xAssetFile.AssetAccess == AssetAccess.Full)
			{
				// If Pk3 then Sort by the Container (Pak File Name)
				int containerResult = string.Compare(xAssetFile.Container, yAssetFile.Container);
				if (containerResult != 0)
					return containerResult;
			}

			// Sort by RelativeName
			return string.Compare(xAssetFile.RelativeName, yAssetFile.RelativeName);
		}
	}
}
