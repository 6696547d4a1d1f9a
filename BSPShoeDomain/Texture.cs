/*
 * A texture game asset identified by its name. It can be linked to a shader through a
 * ShaderInfoLifetime, and the current ShaderInfo is read through that lifetime. A texture counts
 * as a shader texture only while that lifetime is set; its sub-assets are then the current shader
 * info followed by that shader's own sub-assets.
 */
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.Shader;

namespace BSPShoeDomain
{
	public class Texture : IGameAsset
	{
		#region Data Members
		private string _Name;
		private ShaderInfoLifetime _ShaderInfoLifetime = null;
		private IAssetFile _AssetFile;
		#endregion

		#region Properties
		public ShaderInfo ShaderInfo
		{
			get
			{
				// Null when no shader is linked, which also makes IsShaderTexture false.
				if (_ShaderInfoLifetime == null)
					return null;
				return _ShaderInfoLifetime.CurrentShaderInfo;
			}
		}
		public ShaderInfoLifetime ShaderInfoLifetime
		{ get { return _ShaderInfoLifetime; } set { _ShaderInfoLifetime = value; } }
		public IAssetFile AssetFile
		{ get { return _AssetFile; } set { _AssetFile = value; } }
		#endregion

		public Texture(string name)
		{
			_Name = name;
		}

		#region IGameAsset Interface
		public int CompareTo(object obj)
		{
			IGameAsset gameAsset = obj as IGameAsset;
			return Name.CompareTo(gameAsset.Name);
		}

		public string Name
		{ get { return _Name; } }

		public string ShortName
		{
			get
			{
				// For example, textures/base/wall gives wall; a name with no slash is returned
				// whole.
				if (Name.LastIndexOf(@"/") != -1)
					return Name.Substring(Name.LastIndexOf(@"/") + 1);
				return Name;
			}
		}

		public bool IsShaderTexture
		{ get { return ShaderInfo != null; } }

		public IAssetFile PrimaryAssetFile
		{ get { return _AssetFile; } }

		public GameAssetCollection SubGameAssets(GameAssetInfo gameAssetInfo)
		{
			GameAssetCollection gameAssets = new GameAssetCollection();
			// Without a shader lifetime the result is an empty collection.
			if (_ShaderInfoLifetime != null)
			{
				gameAssets.Add(_ShaderInfoLifetime.CurrentShaderInfo);
				gameAssets.AddRange(_ShaderInfoLifetime.CurrentShaderInfo.SubGameAssets(gameAssetInfo));
			}
			return gameAssets;
		}

		#endregion
	}
}
