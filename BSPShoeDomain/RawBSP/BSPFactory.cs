/*
 * Receives the parsed parts of one BSP (version, entities, shader names) from the deserializer and
 * builds the BSP's sound and texture sets. Each sound or texture is linked to a discovered sound
 * file, shader or texture file from GameAssetInfo when one matches.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.EntitySerialization;
using BSPShoeDomain.Shader;

namespace BSPShoeDomain.RawBSP 
{
	public class BSPFactory 
	{
		private BSP _BSP;
		private GameAssetInfo _GameAssetInfo;
 
		public BSPFactory(BSP bsp,GameAssetInfo gameAssetsInfo) 
		{
			_BSP = bsp;
			_GameAssetInfo = gameAssetsInfo;
		}

		public BSP Bsp { get { return _BSP; } }

		public void SetVersion(int version) 
		{
			Bsp.Version = version;
		}

		public void AddEntities(Entity[] entities) 
		{
			foreach (Entity entity in entities) 
			{
				// Only target_speaker entities with a non-empty noise value make sounds, and the
				// null test runs before Length so a missing key is skipped.
				if (entity.ClassName == "target_speaker" && entity.KeyValues["noise"] != null && entity.KeyValues["noise"].Length > 0) 
				{
					string soundName = Sound.SoundName(entity);
					// The asset index is queried with the lowercased name, while Bsp.Sounds uses
					// the name as written.
					string lowerSoundName = soundName.ToLower();
					
					if (Bsp.Sounds.Contains(soundName)) 
					{
						Bsp.Sounds[soundName].SoundEntities.Add(entity);
					}
					else 
					{
						Sound sound = new Sound(entity);
						Bsp.Sounds.Add(sound);
						
						// The asset file is looked up only when a name is first seen; later
						// speakers with the same name only add their entity.
						if (_GameAssetInfo.Sounds.Contains(lowerSoundName)) 
						{
							sound.AssetFile = _GameAssetInfo.Sounds[lowerSoundName];
						}
					}
				}
			}
		}
		
		public void AddShaders(ShaderPart[] shaderParts) 
		{
			foreach (ShaderPart shaderPart in shaderParts) 
			{
				Texture texture = new Texture(shaderPart.shaderName); 
				
				// note, at this level I don't want to know about the other file,
				// it will be way to complicated. A deseriazlized view should take place.
				if (_GameAssetInfo.Shaders != null && _GameAssetInfo.Shaders.Contains(texture.Name)) 
				{
					texture.ShaderInfoLifetime = _GameAssetInfo.Shaders[texture.Name];
				}
				else if (_GameAssetInfo.Textures.Contains(texture.Name.ToLower())) 
				{
					texture.AssetFile = _GameAssetInfo.Textures[texture.Name.ToLower()];
				}
				
				Bsp.Textures.Add(texture);
			}
		}
	}
}
