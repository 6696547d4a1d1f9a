/*
 * Common view of an asset file wherever it is stored: its names, kind, access, root and container,
 * plus a stream for reading it. Error is the only writable member.
 */
using System;
using System.IO;

namespace BSPShoeDomain.Discovery.AssetFile
{
	public interface IAssetFile : IComparable
	{
		string RelativeName
		{
			get;
		}
		string FullName
		{
			get;
		}
		string Name
		{
			get;
		}
		string Error
		{
			get;
			set;
		}
		AssetType AssetType
		{
			get;
		}
		AssetAccess AssetAccess
		{
			get;
		}
		RootDirType RootDirType
		{
			get;
		}
		string Container
		{
			get;
		}
		Stream GetStream();
	}

}
