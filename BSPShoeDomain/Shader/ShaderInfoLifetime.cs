/*
 * Tracks the current ShaderInfo for one shader and keeps each one it replaced in History, oldest
 * first; Shader and AssetFile read from the current info.
 */
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Shader
{
	public class ShaderInfoLifetime
	{

		private ShaderInfo _CurrentShaderInfo;

		public ShaderInfo CurrentShaderInfo
		{
			get { return _CurrentShaderInfo; }
		}

		private ShaderInfoCollection _History =
			new ShaderInfoCollection();

		public ShaderInfoCollection History
		{
			get { return _History; }
		}

		public ShaderInfoLifetime(ShaderInfo shaderInfo)
		{
			_CurrentShaderInfo = shaderInfo;
		}

		public void ReplaceCurrentShader(ShaderInfo shaderInfo)
		{
			// The outgoing info is stored before the swap, so after two replacements History holds
			// the original and the first replacement.
			_History.Add(_CurrentShaderInfo);
			_CurrentShaderInfo = shaderInfo;
		}
		
		public TextureShader Shader
		{
			get { return _CurrentShaderInfo.Shader; }
		}

		public IAssetFile AssetFile
		{
			get { return _CurrentShaderInfo.AssetFile; }
		}
	}
}
