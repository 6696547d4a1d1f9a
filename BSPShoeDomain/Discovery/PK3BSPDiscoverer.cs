/*
 * Opens one pk3 archive and returns an asset file for every entry whose name ends in .bsp, each
 * tagged with the root directory type given at construction.
 */
using System;
using System.IO;
using BSPShoeDomain.Discovery.AssetFile;
using ICSharpCode.SharpZipLib.Zip;
using log4net;

namespace BSPShoeDomain.Discovery
{
	public class PK3BSPDiscoverer
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		private string _fileName;
		private RootDirType _rootDirType;

		public PK3BSPDiscoverer(string fileName, RootDirType rootDirType)
		{
			_fileName = fileName;
			_rootDirType = rootDirType;
		}

		public AssetFileCollection FindBspFiles()
		{
			FileInfo pk3File = new FileInfo(_fileName);

			ZipFile zipFile = null;
			try
			{
				zipFile = new ZipFile(pk3File.FullName);
				AssetFileCollection assetFiles = new AssetFileCollection();
				foreach (ZipEntry zipEntry in zipFile)
				{
					// EndsWith is case-sensitive here, so an entry ending in .BSP is not picked
					// up.
					if (zipEntry.Name.EndsWith(".bsp"))
					{
						ZipFileAssetFile assetFile = new ZipFileAssetFile(pk3File, _rootDirType, zipFile, zipEntry, AssetType.BSP);
						assetFiles.Add(assetFile);
					}
				}

				return assetFiles;
			}
			finally
			{
				// The archive is closed even when entries were found. The returned asset files
				// hold only weak references to it and can reopen it by path when read.
				if (zipFile != null)
				{
					zipFile.Close();
					GC.Collect();
				}
			}
		}
	}
}
