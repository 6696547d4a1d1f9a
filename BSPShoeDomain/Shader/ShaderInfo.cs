/*
 * Pairs a parsed TextureShader with the asset file it came from and presents it as a game asset
 * named after the shader. SubGameAssets walks the shader's main block twice, once for map textures
 * and once for sky box sides. It resolves both lists against the texture files in the given
 * GameAssetInfo.
 */
using System;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Shader
{

	public class ShaderInfo : IGameAsset, IComparable
	{
		// First pass for the game asset - find the textures contained in the shader.

		private TextureShader _shader;
		private IAssetFile _assetFile;
	
		public TextureShader Shader
		{
			get { return _shader; }
		}

		public IAssetFile AssetFile
		{
			get { return _assetFile; }
		}

		public ShaderInfo(TextureShader shader, IAssetFile assetFile)
		{
			_shader = shader;
			_assetFile = assetFile;
		}

		#region IGameAsset Members

		public string Name
		{
			get { return _shader.Name; }
		}

		public string ShortName
		{
			get { return _shader.ShortName; }
		}

		public bool IsShaderTexture
		{
			get { return false; }
		}

		public IAssetFile PrimaryAssetFile
		{
			get { return _assetFile; }
		}

		public GameAssetCollection SubGameAssets(GameAssetInfo gameAssetInfo)
		{
			GameAssetCollection ret = new GameAssetCollection();
			ShaderTextureExtractor ste = new ShaderTextureExtractor();

			// MainShaderBlock must already be set, as ShaderSerializer does for each shader it
			// builds.
			Shader.MainShaderBlock.Accept(ste);

			ret.AddRange(ste.Textures(gameAssetInfo.Textures).Values());

			ShaderFarBoxExtractor ffe = new ShaderFarBoxExtractor();
			this.Shader.MainShaderBlock.Accept(ffe);
			
			ret.AddRange(ffe.FarboxTextures(gameAssetInfo.Textures).Values());
			
			return ret;
		}

		/// <summary>
		/// Orders by Name using string comparison; the argument is expected to be an IGameAsset.
		/// </summary>
		public int CompareTo(Object obj)
		{
			IGameAsset gameAsset = obj as IGameAsset;
			return this.Name.CompareTo(gameAsset.Name);
		}

		#endregion
	}
}
