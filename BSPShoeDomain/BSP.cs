/*
 * Holds a loaded map's version number and its sound and texture lookups.
 */
using System;

namespace BSPShoeDomain
{
	public class BSP
	{
		private int _Version;
		private SoundDictionary _Sounds = new SoundDictionary();
		private TextureDictionary _Textures = new TextureDictionary();

		public int Version
		{
			get
			{
				return _Version;
			}
			set
			{
				_Version = value;
			}
		}

		public SoundDictionary Sounds
		{
			get
			{
				return _Sounds;
			}
		}

		public TextureDictionary Textures
		{
			get
			{
				return _Textures;
			}
		}

		/// <summary>
		/// Builds a new dictionary on every read, keyed by Name, so a sound and a texture sharing a
		/// name make Add throw.
		/// </summary>
		public GameAssetDictionary AllAssets
		{
			get
			{
				GameAssetDictionary assets = new GameAssetDictionary();

				assets.AddRange(Sounds.Values());
				assets.AddRange(Textures.Values());

				return assets;
			}
		}

	}
}
