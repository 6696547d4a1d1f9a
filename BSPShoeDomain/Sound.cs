/*
 * A sound game asset built from one or more map entities that share a sound. Its name is the first
 * entity's noise value with backslashes turned into forward slashes. It has no sub-assets and
 * never counts as a shader texture.
 */
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain
{
	public class Sound : IGameAsset
	{
		private IAssetFile _AssetFile;
		private EntityCollection _SoundEntities = new EntityCollection();
		public EntityCollection SoundEntities { get { return _SoundEntities; } }
		public IAssetFile AssetFile { get { return _AssetFile; } set { _AssetFile = value; } }

		public Sound(Entity soundEntity)
		{ _SoundEntities.Add(soundEntity); }

		public Sound(EntityCollection soundEntities)
		{ _SoundEntities.AddRange(soundEntities); }

		public static string SoundName(Entity entity)
		{
			// Normalises backslashes so that names written either way match, for example
			// sound\fan.wav becomes sound/fan.wav.
			string name = entity.KeyValues["noise"];
			return name.Replace(@"\", @"/");
		}

		public string Name
		{ get { return SoundName(_SoundEntities[0]); } }

		public string ShortName
		{
			get
			{
				// For example, sound/world/fan.wav gives fan.wav; a name with no slash is returned
				// whole.
				if (Name.LastIndexOf(@"/") != -1)
					return Name.Substring(Name.LastIndexOf(@"/") + 1);
				return Name;
			}
		}

		public bool IsShaderTexture
		{ get { return false; } }

		public IAssetFile PrimaryAssetFile
		{ get { return _AssetFile; } }

		public GameAssetCollection SubGameAssets(GameAssetInfo gameAssetInfo)
		{ return new GameAssetCollection(); }

		public int CompareTo(object obj)
		{
			IGameAsset gameAsset = obj as IGameAsset;
			return Name.CompareTo(gameAsset.Name);
		}
	}
}
