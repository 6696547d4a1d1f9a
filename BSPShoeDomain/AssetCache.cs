/*
 * Builds the discovered game-asset index for a pair of base and mod directories, or reuses one
 * built earlier. GetGameAssetInfo turns an AssetLocation into a discoverer collection and looks
 * for a stored result whose discoverers Equal it. Only when none is found does DiscoverAssets run
 * a full discovery, and the result is stored for later calls. DiscoverAssets wires shader, texture
 * and sound collaters and the discoverers into one DiscoveryQueue, runs it once and wraps the
 * collated lookups.
 */
using System;
using System.Reflection;
using BSPShoeDomain.Discovery;
using log4net;

namespace BSPShoeDomain
{
	public class AssetCache
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod( ).DeclaringType);

		/// <summary>
		/// Results of earlier discoveries, one entry added per cache miss; nothing in this class
		/// removes entries.
		/// </summary>
		private GameAssetInfoCollection _GameAssetInfos = new GameAssetInfoCollection();

		public GameAssetInfo GetGameAssetInfo(AssetLocation assetLocation)
		{
			DiscovererCollection discoverers = new DiscovererCollection();
			string baseDirLocation = assetLocation.BaseDirLocation;
			string modDirLocation = assetLocation.ModDirLocation;

			// Discoverers go in a fixed order: base directory, mod directory, base PK3, mod PK3. A
			// null or empty location skips its entries, so with both empty the collection stays
			// empty.
			if (baseDirLocation != null &&
				baseDirLocation.Length > 0)
			{
				discoverers.Add(new DirectoryDiscoverer(baseDirLocation, Discovery.AssetFile.RootDirType.Base));
			}

			if (modDirLocation != null &&
				modDirLocation.Length > 0)
			{
				discoverers.Add(new DirectoryDiscoverer(modDirLocation, Discovery.AssetFile.RootDirType.Mod));
			}

			if (baseDirLocation != null &&
				baseDirLocation.Length > 0)
			{
				discoverers.Add(new PK3Discoverer(baseDirLocation, Discovery.AssetFile.RootDirType.Base));
			}

			if (modDirLocation != null &&
				modDirLocation.Length > 0)
			{
				discoverers.Add(new PK3Discoverer(modDirLocation, Discovery.AssetFile.RootDirType.Mod));
			}


			// On a hit, discovery is skipped and the same GameAssetInfo object is shared by every
			// caller with this location.
			GameAssetInfo info = _GameAssetInfos.Find(discoverers);

			if (info == null)
			{
				info = DiscoverAssets(discoverers);
				_GameAssetInfos.Add(info);
			}

			return info;
		}

		private GameAssetInfo DiscoverAssets(DiscovererCollection discoverers)
		{
			DiscoveryQueue discoverQueue = new DiscoveryQueue();
			ShaderCollater shaderCollater = new ShaderCollater();
			TextureCollater textureCollater = new TextureCollater();
			SoundCollater soundCollater = new SoundCollater();

			discoverQueue.Collaters.Add(shaderCollater);
			discoverQueue.Collaters.Add(textureCollater);
			discoverQueue.Collaters.Add(soundCollater);
			discoverQueue.Discoverers.AddRange(discoverers);

			DateTime dtStart = DateTime.Now;
			discoverQueue.Discover();
			TimeSpan ts = DateTime.Now.Subtract(dtStart);

			log.Info("Total asset discovery time: " + ts.TotalSeconds + " secs.");

			// The queue is kept in the result so a later Find can compare its discoverers.
			return new GameAssetInfo(discoverQueue, shaderCollater.Shaders, 
				textureCollater.TextureFiles, soundCollater.SoundFiles);
		}
	}
}
