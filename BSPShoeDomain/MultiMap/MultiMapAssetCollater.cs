/*
 * Merges the sound and texture sets of several BSPs into one container keyed by asset name,
 * recording for each merged asset the maps that use it. A sound seen for the first time is rebuilt
 * as a new Sound from that map's entities and asset file, and later maps append their entities to
 * it. A texture seen for the first time is stored as is, and later maps only extend its map list.
 * AllAssets holds both kinds under the same name key, so a sound and a texture with the same name
 * would make DictionaryBase's Add throw.
 */
using System;
using System.Collections;
using BspShoe;
using BSPShoeDomain.RawBSP;

namespace BSPShoeDomain.MultiMap 
{
	public class MultiMapContainer 
	{
		private BSPInfoDictionary _Maps = new BSPInfoDictionary();
		private MultiMapAssetDictionary _AllAssets = new MultiMapAssetDictionary();
		private MultiMapAssetDictionary _Sounds = new MultiMapAssetDictionary();
		private MultiMapAssetDictionary _Textures = new MultiMapAssetDictionary();

		public MultiMapAssetDictionary AllAssets { get { return _AllAssets; } }
		public MultiMapAssetDictionary Sounds { get { return _Sounds; } }
		public MultiMapAssetDictionary Textures { get { return _Textures; } }
	}

	public class MultiMapAsset : IComparable 
	{
		private IGameAsset _MapAsset;
		BSPInfoDictionary _Maps = new BSPInfoDictionary();

		public IGameAsset MapAsset { get { return _MapAsset; } }
		public BSPInfoDictionary Maps { get { return _Maps; } }

		public MultiMapAsset(IGameAsset mapAsset,BSPInfo map) 
		{
			_MapAsset = mapAsset;
			Maps.Add(map);
		}
	
		public int CompareTo(object obj) 
		{
			MultiMapAsset multiMapObj = obj as MultiMapAsset;
			
			if (multiMapObj != null) 
			{
				return _MapAsset.CompareTo(multiMapObj.MapAsset);
			}
			// Comparing against anything that is not a MultiMapAsset throws, so a list that mixes
			// types cannot be sorted.
			throw new NotSupportedException();
		}
	}
 
	public class MultiMapAssetDictionary :  DictionaryBase {
		/// <summary>
		/// Keys are asset names as stored by Add; a missing key returns null from the getter.
		/// </summary>
		public MultiMapAsset this[string mapName] 
		{
			get 
			{
				return (MultiMapAsset)Dictionary[mapName];
			}
			set 
			{
				Dictionary[mapName] = value;
			}
		}

		public void Add(MultiMapAsset multiMapAsset) 
		{
			Dictionary.Add(multiMapAsset.MapAsset.Name,multiMapAsset);
		}

		public bool Contains(string mapName) 
		{
			return Dictionary.Contains(mapName);
		}

		/// <summary>
		/// This returns the dictionary's live values collection, not a snapshot.
		/// </summary>
		public ICollection Values() 
		{
			return Dictionary.Values;
		}
	}

	public class MultiMapAssetCollater 
	{
		public MultiMapContainer Collate(BSPInfoDictionary maps) 
		{
			MultiMapContainer multiMapContainer = new MultiMapContainer();
			
			foreach (BSPInfo map in maps.Values()) 
			{
				
				BSP bsp = map.Bsp;
				
				foreach (Sound sound in bsp.Sounds.Values()) 
				{
					if (multiMapContainer.Sounds.Contains(sound.Name)) 
					{
						// The merged Sound keeps the entities of every map that references it.
						Sound asset = (Sound)multiMapContainer.Sounds[sound.Name].MapAsset;
						asset.SoundEntities.AddRange(sound.SoundEntities);
						multiMapContainer.Sounds[sound.Name].Maps.Add(map);
					}
					else 
					{
						// The merged entry is built from the first map's entities and asset file;
						// asset files from later maps are not looked at.
						Sound bspSound = new Sound(sound.SoundEntities);
						bspSound.AssetFile = sound.AssetFile;

						MultiMapAsset mmBspSound = new MultiMapAsset(bspSound,map);
						multiMapContainer.Sounds.Add(mmBspSound);
						multiMapContainer.AllAssets.Add(mmBspSound);
					}
				}
			
				foreach (Texture texture in bsp.Textures.Values()) 
				{
					if (multiMapContainer.Textures.Contains(texture.Name)) 
					{
						// The first map's Texture object stays the merged asset; later maps only
						// add themselves to its map list.
						multiMapContainer.Textures[texture.Name].Maps.Add(map);
					}
					else 
					{
						MultiMapAsset asset = new MultiMapAsset(texture,map);
						multiMapContainer.Textures.Add(asset);
						multiMapContainer.AllAssets.Add(asset);
					}
				}
			}
			return multiMapContainer;
		}
	}
}
