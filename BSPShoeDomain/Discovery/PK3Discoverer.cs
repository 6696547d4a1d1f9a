/*
 * Scans the .pk3 archives directly inside one directory and classifies each file entry by its path
 * prefix and extension. Entries whose type has a registered collater are wrapped as a
 * ZipFileAssetFile and handed to that collater. The public FillCollaters walks the directory, and
 * the private overload opens one archive at a time and closes it in a finally block. The shader
 * counter and the total time are reset on each public call and reported in one log line. Equality
 * and hashing use only the location, so two discoverers for the same path are equal whatever their
 * root type.
 */
using System;
using System.IO;
using log4net;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery
{
	public class PK3Discoverer : IDiscoverer 
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private RootDirType _rootDirType;
		private string _location;
		private AssetFileCollection _FilesWithErrors = new AssetFileCollection();
		private TimeSpan _totalTime = new TimeSpan();
		private TimeSpan _TimeFromOpenToCollation = new TimeSpan();
		private int _shaderFiles = 0;

		public PK3Discoverer(string location,RootDirType rootDirType) 
		{
			_location = location;
			_rootDirType = rootDirType;
		}

		public string Location { get { return _location; } }

		/// <summary>
		/// Assets found inside archives always report full access, which CSVExport counts as pure.
		/// </summary>
		public AssetAccess AssetAccess { get { return AssetAccess.Full; } }

		public AssetFileCollection FilesWithErrors { get { return _FilesWithErrors; } }

		public override bool Equals(object obj)
		{
			PK3Discoverer dd = obj as PK3Discoverer;

			if (dd == null)
				return false;

			// String equality is case-sensitive, so two spellings of the same path that differ
			// only in case are not equal.
			return dd._location == _location;
		}

		public override int GetHashCode()
		{
			return _location.GetHashCode();
		}

		public override string ToString()
		{
			return GetType().Name+"("+_location+")";
		}

		public void FillCollaters(AssetCollaterDictionary collaters)
		{
			_shaderFiles = 0;

			_totalTime = new TimeSpan();

			DirectoryInfo baseDir = new DirectoryInfo(_location);

			DateTime start = DateTime.Now;

			if (baseDir.Exists) 
			{
				// The extension pattern can also match longer extensions on some platforms; the
				// EndsWith check below keeps only names ending exactly in ".pk3", and that check
				// is case-sensitive.
				FileInfo[] files = baseDir.GetFiles("*.pk3");
				foreach (FileInfo pk3File in files) 
				{
					if (pk3File.Name.EndsWith(".pk3"))
						FillCollaters(pk3File,collaters);
				}
			}
			// This time also covers a directory that does not exist, in which case it is close to
			// zero.
			_totalTime = (DateTime.Now).Subtract(start);
			log.Info("Asset Load : "+this.ToString()+" took "+_totalTime.TotalSeconds+" secs. "+_shaderFiles+" shader files.");
		}

		private void FillCollaters(FileInfo pk3,AssetCollaterDictionary collaters) 
		{
			ZipFile zipFile = null;
			try 
			{
				zipFile = new ZipFile(pk3.FullName);
				foreach (ZipEntry entry in zipFile) 
				{			
					if (entry.IsFile) 
					{
						AssetType assetType = FindAssetType(entry);
						// Shader entries are counted even when no shader collater is registered,
						// so the logged count is independent of collation.
						if (assetType == AssetType.Shader)
							_shaderFiles++;

						if (collaters.Contains(assetType)) 
						{
							// The open ZipFile is passed into each asset file and is closed in the
							// finally block once every entry has been visited.
							IAssetFile assetFile = new ZipFileAssetFile(pk3,_rootDirType,zipFile,entry,assetType);
							collaters[assetType].Collate(assetFile);
						}
					}		
				}
			}
			finally 
			{
				if (zipFile != null) 
				{
					zipFile.Close();
					GC.Collect();
				}
			}
		}

		/// <summary>
		/// The tests run in order and the first match wins; for example "scripts/sky.shader" is a
		/// Shader, "gfx/icon.jpg" is a Texture, and "gfx/icon.tga" is Unknown.
		/// </summary>
		private static AssetType FindAssetType(ZipEntry entry) 
		{
			if (IsShaderFile(entry)) 
			{					
				return AssetType.Shader;
			}
			else if (IsSoundFile(entry)) 
			{
				return AssetType.Sound;
			} 
			else if (IsTextureFile(entry)) 
			{
				return AssetType.Texture;
			}
			return AssetType.Unknown;
		}

		private static bool IsShaderFile(ZipEntry entry) 
		{ 
			// Names are lowercased so the prefix and extension tests ignore case; archive entry
			// names use forward slashes, which is what the prefixes expect.
			string lName = entry.Name.ToLower();
			return lName.StartsWith(@"scripts/") && lName.EndsWith(".shader");
		}

		private static bool IsSoundFile(ZipEntry entry) 
		{ 
			string lName = entry.Name.ToLower();
			return lName.StartsWith(@"sound/") && lName.EndsWith(".wav");
		}

		private static bool IsTextureFile(ZipEntry entry) 
		{ 
			string lName = entry.Name.ToLower();
			// A .jpg counts as a texture anywhere in the archive, but a .tga only under env/,
			// textures/ or models/mapobjects/.
			return (lName.EndsWith(@".jpg")) || 
				(lName.EndsWith(".tga") && (lName.StartsWith(@"env/") || lName.StartsWith(@"textures/")  || lName.StartsWith(@"models/mapobjects/")));
		}
	}
}
