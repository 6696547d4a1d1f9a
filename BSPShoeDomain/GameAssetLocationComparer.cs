/*
 * Orders game assets by the file that defines them. A texture backed by a shader is placed by the
 * shader's file instead of its own.
 */
using System.Collections;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain
{
	public class GameAssetLocationComparer : IComparer
	{
		AssetFileComparer assetFileComparer = new AssetFileComparer();

		public int Compare(object x, object y)
		{
      		IGameAsset xAsset = x as IGameAsset;
   			IGameAsset yAsset = y as IGameAsset;
			IAssetFile xAssetFile = xAsset.PrimaryAssetFile;
			IAssetFile yAssetFile = yAsset.PrimaryAssetFile;

			Texture textureX = xAsset as Texture;

			if (textureX != null && textureX.ShaderInfo != null)
			{
				xAssetFile = textureX.ShaderInfo.AssetFile;
			}

			Texture textureY = yAsset as Texture;

			if (textureY != null && textureY.ShaderInfo != null)
			{
				yAssetFile = textureY.ShaderInfo.AssetFile;
			}
			
			// Assets with no file sort before all others and tie with each other; otherwise
			// AssetFileComparer decides.
			if (xAssetFile == null && yAssetFile == null)
			{
				return 0;
			}
			else if (xAssetFile == null)
			{
				return -1;
			}
			else if (yAssetFile == null)
			{
				return 1;
			}

			return assetFileComparer.Compare(xAssetFile, yAssetFile);
		}
	}
}
