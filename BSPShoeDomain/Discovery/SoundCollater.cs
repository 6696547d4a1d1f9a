/*
 * Keeps one AssetFileLifetime per sound relative name. The first file with a name creates the
 * entry, and each later file with the same name is passed to ReplaceCurrentAssetFile, so the order
 * in which files arrive decides which one is current. Keys are the relative name as given, with
 * case preserved.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery 
{
	public class SoundCollater : IAssetCollater 
	{
		AssetFileDictionary _SoundFiles = new AssetFileDictionary();
		
		public AssetFileDictionary SoundFiles { get { return _SoundFiles; } }

		public AssetType CollationAssetType { get { return AssetType.Sound; } }

		public void Collate(IAssetFile assetFile) 
		{
			if (SoundFiles.Contains(assetFile.RelativeName)) 
			{
				AssetFileLifetime assetFileLifetime = (AssetFileLifetime)SoundFiles[assetFile.RelativeName];
				assetFileLifetime.ReplaceCurrentAssetFile(assetFile);
				return;
			}

			AssetFileLifetime newAssetFileLifetime = new AssetFileLifetime(assetFile);
			SoundFiles.Add(newAssetFileLifetime.RelativeName,newAssetFileLifetime);
		}
	}
}
