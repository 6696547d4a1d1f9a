/*
 * Parses each shader script it receives into TextureShader definitions and files them by shader
 * name in a dictionary of lifetimes. The first definition of a name creates a lifetime, and any
 * later definition is passed to ReplaceCurrentShader on the existing lifetime. Read or parse
 * failures are stored in the asset file's Error and logged rather than thrown, so one bad script
 * does not stop discovery.
 */
using System;
using System.IO;
using log4net;
using BSPShoeDomain.Shader;
using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Discovery 
{
	public class ShaderCollater : IAssetCollater 
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		ShaderSerializer _ShaderFormater = new ShaderSerializer();
		ShaderInfoLifetimeDictionary _ShaderInfoLifetimeDictionary = new ShaderInfoLifetimeDictionary();

		TimeSpan _DeserializeTime = new TimeSpan();
		TimeSpan _OpenTime = new TimeSpan();
		int _DeserializeCount = 0;
		
		public ShaderInfoLifetimeDictionary Shaders { get { return _ShaderInfoLifetimeDictionary; } }

		public AssetType CollationAssetType { get { return AssetType.Shader; } }

		public void Collate(IAssetFile assetFile) 
		{
			// get stream
			StreamReader streamReader = null;

			try 
			{
				
				DateTime startOpenTime = DateTime.Now;
				
				streamReader = new StreamReader(assetFile.GetStream());
				
				ShaderCollection shaders = _ShaderFormater.Deserialize(streamReader.ReadToEnd());
				
				DateTime endDeserialize = DateTime.Now;
				
				// The accumulated time includes opening and reading the stream as well as parsing,
				// and it is never reset here.
				_DeserializeTime = _DeserializeTime.Add(endDeserialize.Subtract(startOpenTime));
				
				_DeserializeCount++;
				
				AddShaders(shaders,assetFile);
			}
			catch (Exception ex) 
			{
				assetFile.Error = ex.Message;
				log.Warn("Shader open failed. "+assetFile.FullName);
			}
			finally 
			{
				if (streamReader != null) 
					streamReader.Close();

				// This check sits in finally, but only successful parses raise the count, so a
				// full collection is forced after every 200 successful files.
				if (_DeserializeCount == 200) 
				{
					GC.Collect();
					_DeserializeCount = 0;
				}
			}
		}

		public void AddShaders(ShaderCollection shaders, IAssetFile assetFile) 
		{
			foreach (TextureShader shader in shaders) 
			{
				AddShader(shader,assetFile);
			}
		}

		public void AddShaderInfo(ShaderInfo shaderInfo) 
		{
			// An existing name has its lifetime updated in place, so the dictionary holds one
			// entry per shader name.
			if (_ShaderInfoLifetimeDictionary.Contains(shaderInfo.Shader.Name)) 
			{
				ShaderInfoLifetime infos = _ShaderInfoLifetimeDictionary[shaderInfo.Shader.Name];
				infos.ReplaceCurrentShader(shaderInfo);
				return;
			}

			ShaderInfoLifetime shaderInfoLifetime = new ShaderInfoLifetime(shaderInfo);
			_ShaderInfoLifetimeDictionary.Add(shaderInfoLifetime);
			return;
		}

		public void AddShader(TextureShader shader,IAssetFile assetFile) 
		{
			ShaderInfo shaderInfo = new ShaderInfo(shader,assetFile);
			AddShaderInfo(shaderInfo);
		}
	}
}
