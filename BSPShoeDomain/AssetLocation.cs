/*
 * Holds the base and mod directory paths that AssetCache uses to choose which directories and PK3
 * archives to scan; a null or empty path makes it skip that root.
 */
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain
{
	public class AssetLocation
	{
		private string _BaseDirLocation;
		private string _ModDirLocation;

		public string BaseDirLocation
		{
			get
			{
				return _BaseDirLocation;
			}
			set
			{
				_BaseDirLocation = value;
			}
		}

		public string ModDirLocation
		{
			get
			{
				return _ModDirLocation;
			}
			set
			{
				_ModDirLocation = value;
			}
		}

		public AssetLocation()
		{
		}

		public AssetLocation(string baseDirLocation, string modDirLocation)
		{
			BaseDirLocation = baseDirLocation;
			ModDirLocation = modDirLocation;
		}
	}
}
