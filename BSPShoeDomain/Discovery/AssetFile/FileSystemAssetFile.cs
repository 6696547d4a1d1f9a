/*
 * An asset file that sits loose on disk under a root directory. It reports Development access and
 * gives the root directory as its Container. Streams are opened directly from the file, and
 * comparison uses the bare file name only.
 */
using System.IO;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class FileSystemAssetFile : IAssetFile
	{
		#region Data Members
		private string _rootLocation;
		private RootDirType _rootDirType;
		private FileInfo _assetFile;
		private AssetType _assetType;
		private string _error;
		#endregion

		#region IAssetFile Implementation
		public string RelativeName
		{
			get
			{
				// Strips the root path and then the leading separator, turns backslashes into
				// forward slashes and lowercases the result. For example, root C:\Games\baseq3 and
				// file C:\Games\baseq3\Maps\Dm1.bsp give maps/dm1.bsp. Replace removes every
				// occurrence of the root string, not just the leading one.
				string relativeName = _assetFile.FullName.Replace(_rootLocation, "");
				relativeName = relativeName.TrimStart(Path.DirectorySeparatorChar);
				relativeName = relativeName.Replace("\\", "/");
				relativeName = relativeName.ToLower();
				return relativeName;
			}
		}
		public string FullName			{ get { return _assetFile.FullName; } }	
		public string Name				{ get { return _assetFile.Name; } }
		public AssetType AssetType		{ get { return _assetType; } }

		public AssetAccess AssetAccess
		{ get { return AssetAccess.Development; } }
		public RootDirType RootDirType	{ get { return _rootDirType; } }
		public string Container			{ get { return _rootLocation; } }
		public string Error
		{ get { return _error; } set { _error = value; } }
		#endregion
		public FileSystemAssetFile(FileInfo assetFile, string rootLocation,
			RootDirType rootDirType, AssetType assetType)
		{
			_assetFile = assetFile;
			_rootLocation = rootLocation;
			_rootDirType = rootDirType;
			_assetType = assetType;
		}

		public Stream GetStream()
		{ return _assetFile.OpenRead(); }

		#region IComparable Members

		int System.IComparable.CompareTo(object obj)
		{
			IAssetFile assetFile = obj as IAssetFile;
			if (assetFile != null)
				return this.Name.CompareTo(assetFile.Name);
			else
				throw new System.NotSupportedException();
		}

		#endregion
	}
}
