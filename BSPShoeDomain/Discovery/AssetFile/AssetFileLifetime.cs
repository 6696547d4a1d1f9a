/*
 * Wraps an IAssetFile so that it can be swapped for a newer one while the older ones are kept.
 * Each IAssetFile member and CompareTo forwards to the current file, so anyone holding this
 * wrapper sees the replacement without being told.
 */
using System.IO;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public class AssetFileLifetime : IAssetFile
	{
		#region Data Members
		private IAssetFile _CurrentAssetFile;
		#endregion

		#region Properties
		public IAssetFile CurrentAssetFile { get { return _CurrentAssetFile; } }
		public AssetFileCollection History
		{ get { return _History; } }
		private AssetFileCollection _History = new AssetFileCollection();
		#endregion

		public AssetFileLifetime(IAssetFile assetFile)
		{
			_CurrentAssetFile = assetFile;
		}

		public void ReplaceCurrentAssetFile(IAssetFile assetFile)
		{
			// The outgoing file is appended to History before the swap, so History lists replaced
			// files oldest first and never contains the current one.
			_History.Add(_CurrentAssetFile);
			_CurrentAssetFile = assetFile;
		}

		#region IAssetFile Implementation
		public string RelativeName		{ get { return _CurrentAssetFile.RelativeName; } }
		public string FullName			{ get { return _CurrentAssetFile.FullName; } }
		public string Name				{ get { return _CurrentAssetFile.Name; } }
		/// <summary>
		/// Setting Error changes only the current file; an error set before a replacement stays on
		/// the file that moved into History.
		/// </summary>
		public string Error				{ get { return _CurrentAssetFile.Error; }
										  set { _CurrentAssetFile.Error = value; } }

		public AssetType AssetType		{ get { return _CurrentAssetFile.AssetType; } }
		public AssetAccess AssetAccess { get { return _CurrentAssetFile.AssetAccess; } }
		public RootDirType RootDirType { get { return _CurrentAssetFile.RootDirType; } }
		public string Container			{ get { return _CurrentAssetFile.Container; } }

		public Stream GetStream()
		{ return _CurrentAssetFile.GetStream(); }
		#endregion

		public int CompareTo(object obj)
		{ return _CurrentAssetFile.CompareTo(obj); }
	}
}
