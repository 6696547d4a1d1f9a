/*
 * An asset file stored as an entry inside a pk3 (zip) archive. It reports Full access and gives
 * the archive path as its Container. The ZipFile and ZipEntry it was built from are held only
 * through weak references. GetStream reuses them while both are still alive; if either is gone, or
 * if reading from them throws, it reopens the archive from its path and looks the entry up by
 * name.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using log4net;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class ZipFileAssetFile : IAssetFile
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

		#region Data Members
		private RootDirType _rootDirType;
		private string _fileLocation;
		private string _zipEntryName;
		private AssetType _assetType;
		private string _error;
		private WeakReference _zipEntry;
		private WeakReference _zipFile;
		#endregion

		#region IAssetFile Implementations
		public string RelativeName		{ get { return _zipEntryName.ToLower(); } }
		public string FullName			{ get { return _fileLocation + @"//" + _zipEntryName; } }

		public string Name
		{
			get
			{
				// Entry names use forward slashes, so maps/q3dm1.bsp gives q3dm1.bsp. With no
				// slash, LastIndexOf returns -1 and the whole name is returned.
				int nameStart = _zipEntryName.LastIndexOf("/");
				return _zipEntryName.Substring(nameStart + 1);
			}
		}

		public AssetType AssetType		{ get { return _assetType; } }

		public AssetAccess AssetAccess
		{ get { return AssetAccess.Full; } }
		public RootDirType RootDirType	{ get { return _rootDirType; } }
		public string Container			{ get { return _fileLocation; } }
		public string Error
		{ get { return _error; } set { _error = value; } }
		#endregion

		public ZipFileAssetFile(FileInfo pk3File, RootDirType rootDirType, ZipFile zipFile, ZipEntry zipEntry,
			AssetType assetType)
		{
			_fileLocation = pk3File.FullName;
			_rootDirType = rootDirType;
			_zipEntryName = zipEntry.Name;
			ZipFile = zipFile;
			ZipEntry = zipEntry;
			_assetType = assetType;
		}

		public Stream GetStream()
		{
			ZipFile zipFile = ZipFile;
			ZipEntry zipEntry = ZipEntry;

			// Both weak targets must still be alive; if either one has been collected, the archive
			// is reopened from disk.
			if ((zipFile != null) && (zipEntry != null))
			{
				try
				{
					return zipFile.GetInputStream(zipEntry);
				}
				catch (Exception e)
				{
					log.Warn("Failed to open stream from exisiting zipFile. Attempting to open new stream", e);
					return OpenNewStream();
				}
			}
			else
			{
				return OpenNewStream();
			}

		}

		private Stream OpenNewStream()
		{
			// The new ZipFile is handed to ZipEntryStream, which closes it when the caller closes
			// the returned stream.
			ZipFile zipFile = new ZipFile(_fileLocation);
			ZipEntry zipEntry = zipFile.GetEntry(_zipEntryName);
			return new ZipEntryStream(zipFile, zipEntry, zipFile.GetInputStream(zipEntry));
		}
		
		private ZipFile ZipFile
		{
			get
			{
				if (_zipFile != null)
					return _zipFile.Target as ZipFile;
				return null;
			}
			set
			{
				// Only a weak reference is kept, so this object does not keep the archive alive
				// once its opener lets go of it.
				_zipFile = new WeakReference(value);
			}
		}

		private ZipEntry ZipEntry
		{
			get
			{
				if (_zipEntry != null)
					return _zipEntry.Target as ZipEntry;
				return null;
			}
			set
			{
				_zipEntry = new WeakReference(value);
			}
		}

		#region IComparable Members
		int System.IComparable.CompareTo(object obj)
		{
			IAssetFile assetFile = obj as IAssetFile;
			if (assetFile != null)
			{
				return this.Name.CompareTo(assetFile.Name);
			}
			else
				throw new System.NotSupportedException();
		}
		#endregion
	}
}
