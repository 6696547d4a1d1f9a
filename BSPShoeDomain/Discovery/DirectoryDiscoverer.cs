using System.IO;
using log4net;

namespace BSPShoeDomain.Discovery
{
	/// <summary>
	/// Finds loose files under one game or mod directory. Everything it yields counts as
	/// Development access.
	/// </summary>
	public class DirectoryDiscoverer : IDiscoverer
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#region Data Members
		private AssetFile.RootDirType _rootDirType;
		private string _location;
		private AssetFile.AssetFileCollection _filesWithErrors = new AssetFile.AssetFileCollection();
		private System.TimeSpan _totalTime = new System.TimeSpan();
		private System.TimeSpan _shaderTime = new System.TimeSpan();
		private System.TimeSpan _shaderFilesFindTime = new System.TimeSpan();
		private int _shaderFiles;
		#endregion

		#region Properties
		public string Location
		{ get { return _location; } }

		public AssetAccess AssetAccess
		{ get { return AssetAccess.Development; } }

		public AssetFile.AssetFileCollection FilesWithErrors
		{ get { return _filesWithErrors; } }
		#endregion

		public DirectoryDiscoverer(string location, AssetFile.RootDirType rootDirType)
		{
			_location = location;
			_rootDirType = rootDirType;
		}

		/// <summary>
		/// A null collater for a type skips that type entirely.
		/// </summary>
		public void FillCollaters(AssetCollaterDictionary collaters)
		{
			System.DateTime startTime = System.DateTime.Now;

			IAssetCollater shaderCollater = collaters[AssetFile.AssetType.Shader];
			if (shaderCollater != null)
			{
				System.DateTime shaderFindStart = System.DateTime.Now;
				AssetFile.AssetFileCollection shaderFiles = GetShaderFiles();
				// Kept only for the log line below.
				_shaderFiles = shaderFiles.Count;
				foreach (AssetFile.IAssetFile assetFile in shaderFiles)
				{
					shaderCollater.Collate(assetFile);
				}

				// Adds rather than assigns, so shader time accumulates across calls.
				_shaderTime = _shaderTime.Add(System.DateTime.Now.Subtract(shaderFindStart));
			}

			IAssetCollater soundCollater = collaters[AssetFile.AssetType.Sound];
			if (soundCollater != null)
			{
				// Sounds are searched recursively under "sound".
				AssetFile.AssetFileCollection soundFiles = GetSoundFiles(new DirectoryInfo(Path.Combine(_location, "sound")));

				foreach (AssetFile.IAssetFile assetFile in soundFiles)
				{
					soundCollater.Collate(assetFile);
				}
			}

			IAssetCollater textureCollater = collaters[AssetFile.AssetType.Texture];
			if (textureCollater != null)
			{
				AssetFile.AssetFileCollection textureFiles = new AssetFile.AssetFileCollection();
				// Textures are searched recursively under "textures", "env" and
				// "models/mapobjects", and collated in that order.
				textureFiles.AddRange(GetTextureFiles(new DirectoryInfo(Path.Combine(_location, "textures"))));
				textureFiles.AddRange(GetTextureFiles(new DirectoryInfo(Path.Combine(_location, "env"))));
				string mapObjectsTextureDir = Path.Combine(Path.Combine(_location, "models"), "mapobjects");
				textureFiles.AddRange(GetTextureFiles(new DirectoryInfo(mapObjectsTextureDir)));

				foreach (AssetFile.IAssetFile assetFile in textureFiles)
				{
					textureCollater.Collate(assetFile);
				}
			}

			// Total time is reset on each call.
			_totalTime = System.DateTime.Now.Subtract(startTime);
			log.Info("Asset load: " + this.ToString() + " took " + _totalTime.TotalSeconds + " secs. " +
				_shaderFiles + " shader files.");
		}

		/// <summary>
		/// Only the top level of "scripts" is searched, not its subdirectories. A missing folder
		/// gives an empty collection.
		/// </summary>
		private AssetFile.AssetFileCollection GetShaderFiles()
		{
			AssetFile.AssetFileCollection assetFiles = new AssetFile.AssetFileCollection();

			DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(_location, "scripts"));
			if (dirInfo.Exists)
			{
				FileInfo[] fileInfos = dirInfo.GetFiles("*.shader");
				foreach (FileInfo fileInfo in fileInfos)
				{
					// The lowercase check keeps only names that really end in the extension,
					// whatever the wildcard matched.
					if (fileInfo.Name.ToLower().EndsWith(".shader"))
					{
						assetFiles.Add(new BSPShoeDomain.Discovery.AssetFile.FileSystemAssetFile(
							fileInfo, _location, _rootDirType, AssetFile.AssetType.Shader));
					}
				}
			}
			return assetFiles;
		}

		/// <summary>
		/// Recurses into every subdirectory. A missing directory yields an empty collection rather
		/// than an error.
		/// </summary>
		private AssetFile.AssetFileCollection GetSoundFiles(DirectoryInfo directory)
		{
			AssetFile.AssetFileCollection assetFiles = new AssetFile.AssetFileCollection();

			if (directory.Exists)
			{
				FileInfo[] fileInfos = directory.GetFiles("*.wav");
				foreach (FileInfo fileInfo in fileInfos)
				{
					if (fileInfo.Name.ToLower().EndsWith(".wav"))
					{
						assetFiles.Add(new BSPShoeDomain.Discovery.AssetFile.FileSystemAssetFile(
							fileInfo, _location, _rootDirType, AssetFile.AssetType.Sound));
					}
				}

				DirectoryInfo[] dirInfos = directory.GetDirectories();
				foreach (DirectoryInfo subDirInfo in dirInfos)
					assetFiles.AddRange(GetSoundFiles(subDirInfo));
			}
			return assetFiles;
		}

		private AssetFile.AssetFileCollection GetTextureFiles(DirectoryInfo directory)
		{
			AssetFile.AssetFileCollection assetFiles = new AssetFile.AssetFileCollection();

			if (directory.Exists)
			{
				// Every file is listed, then only ".tga" and ".jpg" are kept, in any case.
				FileInfo[] fileInfos = directory.GetFiles();
				foreach (FileInfo fileInfo in fileInfos)
				{
					if (fileInfo.Name.ToLower().EndsWith(".tga") || fileInfo.Name.ToLower().EndsWith(".jpg"))
					{
						assetFiles.Add(new BSPShoeDomain.Discovery.AssetFile.FileSystemAssetFile(
							fileInfo, _location, _rootDirType, AssetFile.AssetType.Texture));
					}
				}

				DirectoryInfo[] dirInfos = directory.GetDirectories();
				foreach (DirectoryInfo subDirInfo in dirInfos)
					assetFiles.AddRange(GetTextureFiles(subDirInfo));
			}
			return assetFiles;
		}

		/// <summary>
		/// Equality and hash use the location string only, compared exactly. The asset cache lookup
		/// depends on this. A PK3Discoverer at the same path is never equal to this one.
		/// </summary>
		public override bool Equals(object obj)
		{
			DirectoryDiscoverer other = obj as DirectoryDiscoverer;
			if (other == null)
				return false;
			else
				return (other._location == _location);
		}

		public override int GetHashCode()
		{ return _location.GetHashCode(); }

		public override string ToString()
		{ return this.GetType().Name + "(" + _location + ")"; }
	}
}
