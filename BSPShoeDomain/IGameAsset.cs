/*
 * Contract for a map asset: names, shader flag, defining file, and SubGameAssets, which takes a
 * GameAssetInfo and returns a collection.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain
{
	public interface IGameAsset : IComparable
	{
		string Name
		{
			get;
		}
		string ShortName
		{
			get;
		}
		bool IsShaderTexture
		{	
			get;
		}
		IAssetFile PrimaryAssetFile
		{			
			get;
		}
		GameAssetCollection SubGameAssets(GameAssetInfo gameAssetInfo);
	}
}
