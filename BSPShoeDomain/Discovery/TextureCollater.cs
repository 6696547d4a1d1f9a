/*
 * Keeps one AssetFileLifetime per texture name with its extension removed. This means
 * "textures/a/b.tga" and "textures/a/b.jpg" share the key "textures/a/b", and whichever arrives
 * later is passed to ReplaceCurrentAssetFile.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery 
{
	public class TextureCollater : IAssetCollater 
	{
		AssetFileDictionary _TextureFiles = new AssetFileDictionary();

		public AssetFileDictionary TextureFiles { get { return _TextureFiles; } }

		public AssetType CollationAssetType { get { return AssetType.Texture; } }

		public void Collate(IAssetFile assetFile) 
		{
			// Only the last dot is cut, so "textures/base.v2/wall.jpg" becomes
			// "textures/base.v2/wall"; a name with no dot makes LastIndexOf return -1, and
			// Substring then throws.
			string textureName = assetFile.RelativeName.Substring( 0, assetFile.RelativeName.LastIndexOf(".") );
			if (TextureFiles.Contains(textureName)) 
			{
				AssetFileLifetime assetFileLifetime = (AssetFileLifetime)TextureFiles[textureName];
				assetFileLifetime.ReplaceCurrentAssetFile(assetFile);
				return;
			}

			AssetFileLifetime newAssetFileLifetime = new AssetFileLifetime(assetFile);
			TextureFiles.Add(textureName,newAssetFileLifetime);	
		}
	}
}
