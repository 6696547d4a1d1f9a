/*
 * Represents one map file and loads it lazily. The first read of Bsp fetches the shared asset
 * index for the map's location from Global.AssetCache, reads the file's bytes and lets BSPFormater
 * fill a new BSP through a BSPFactory. Load failures are logged rather than thrown, so Bsp then
 * returns a BSP that may be only partly filled. BaseDirectory and ModDirectory are only stored;
 * loading uses the AssetLocation given to the constructor.
 */
using System;
using System.IO;
using System.Reflection;
using BSPShoeDomain;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.RawBSP;
using log4net;

namespace BspShoe
{
	public class BSPInfo
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod( ).DeclaringType);

		private IAssetFile _AssetFile;
		private string _BaseDirectory;
		private string _ModDirectory;
		private AssetLocation _AssetLocation;
		private GameAssetInfo _GameAssetInfo;
		private BSPShoeDomain.BSP _BSP;
	
		public IAssetFile AssetFile
		{
			get
			{
				return _AssetFile;
			}
		}

		public string BaseDirectory
		{
			get
			{
				return _BaseDirectory;
			}
			set
			{
				_BaseDirectory = value;
			}
		}

		public string ModDirectory
		{
			get
			{
				return _ModDirectory;
			}
			set
			{
				_ModDirectory = value;
			}
		}

		public GameAssetInfo GameAssetInfo
		{
			get
			{
				return _GameAssetInfo;
			}
		}
		
		public BSPShoeDomain.BSP Bsp
		{
			get
			{
				// LoadBSP sets _BSP before anything else, so a failed load is not retried on the
				// next read.
				if (_BSP == null)
				{
					LoadBSP();
				}

				return _BSP;
			}
		}
		
		public BSPInfo(IAssetFile assetFile, AssetLocation assetLocation)
		{
			_AssetFile = assetFile;
			_AssetLocation = assetLocation;
		}

		private void LoadBSP()
		{
			_BSP = new BSPShoeDomain.BSP();

			// The index is fetched once and kept, since a cache miss runs a full discovery.
			if (_GameAssetInfo == null)
			{
				_GameAssetInfo = Global.AssetCache.GetGameAssetInfo(_AssetLocation);
			}

			Stream fileStream = AssetFile.GetStream();
			Stream bspStream = null;

			try
			{
				if (fileStream is ZipEntryStream)
				{
					// The loop stops when a read returns 0 or the buffer holds EntrySize bytes; an
					// entry of size 0 gives an empty stream.
					long bspLength = ((ZipEntryStream)fileStream).EntrySize;
					byte[] buffer = new byte[bspLength];
					int bytesRead = 0;
					int totalBytesRead = 0;

					// Have to copy to memory stream and get the total bytes 
					// because a read on the compressed zip stream does not
					// necessairly consume all of the uncompressed bytes.
					// If the entire stream is not consumed the data becomes corrupted.
					do
					{
						bytesRead = fileStream.Read(buffer, totalBytesRead, (int)bspLength - totalBytesRead);
						totalBytesRead += bytesRead;
					}
					while (bytesRead != 0 && totalBytesRead > 0 && totalBytesRead < bspLength);
					
					bspStream = new MemoryStream(buffer, 0, (int)bspLength);
				}
				else
				{
					bspStream = fileStream;
				}

				DateTime start = DateTime.Now;

				BSPFormater formatter = new BSPFormater();
				BSPFactory factory = new BSPFactory(_BSP, _GameAssetInfo);

				// really a binary deserialize: set the return value to the factory
				formatter.Deserialize(bspStream, factory);

				DateTime end = DateTime.Now;
				TimeSpan ts = end.Subtract(start);
				log.Info("BSP: " + AssetFile.FullName + " opened in " + ts.TotalSeconds + " secs.");
			}
			catch(Exception ex)
			{
				log.Error("BSP open failed: " + AssetFile.FullName, ex);
			}
			finally
			{
				// Only a copied MemoryStream is closed here; when bspStream is fileStream it is
				// closed once, below.
				if (bspStream != null && bspStream != fileStream)
				{
					bspStream.Close();
				}
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}
	}
}
