/*
 * Bundles the result of one discovery run: the queue that ran and the shader, texture and sound
 * lookups its collaters filled. GameAssetInfoCollection.Find uses the queue's discoverers to match
 * a later request, so the queue is the cache key.
 */
using BSPShoeDomain.Discovery;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.Shader;

namespace BSPShoeDomain
{
	public class GameAssetInfo
	{
		private DiscoveryQueue _DiscoveryQueue;
		private ShaderInfoLifetimeDictionary _Shaders;		// <string, ShaderInfo>				note: "name" vs "name.shader"
		private AssetFileDictionary _Textures;				// <string, IAssetFile>							
		private AssetFileDictionary _Sounds;					// <string, IAssetFile>							

		public DiscoveryQueue DiscoveryQueue
		{
			get
			{
				return _DiscoveryQueue;
			}
		}

		public ShaderInfoLifetimeDictionary Shaders
		{
			get
			{
				return _Shaders;
			}
		}

		public AssetFileDictionary Textures
		{
			get
			{
				return _Textures;
			}
		}

		public AssetFileDictionary Sounds
		{
			get
			{
				return _Sounds;
			}
		}
		
		/// <summary>
		/// References are stored as given, so later changes to these dictionaries show through the
		/// properties.
		/// </summary>
		public GameAssetInfo(DiscoveryQueue discoveryQueue, ShaderInfoLifetimeDictionary shaders, 
					AssetFileDictionary textures, AssetFileDictionary sounds)
		{
			_DiscoveryQueue = discoveryQueue;
			_Shaders = shaders;
			_Textures = textures;
			_Sounds = sounds;
		}
	}
}
