/*
 * Collects texture paths named by map lines across a shader block tree, then resolves them against
 * available texture files by lower-cased name without extension. Visit must run before Textures
 * reads TextureNames.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using log4net;

using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Shader
{
	public class ShaderTextureExtractor : IShaderBlockVisitor
	{
		private static readonly ILog log = LogManager.GetLogger(
			MethodBase.GetCurrentMethod().DeclaringType);
	
		private StringCollection _textureNames =
			new StringCollection();

		public StringCollection TextureNames
		{
			get { return _textureNames; }
		}
		
		public void Visit(ShaderBlock shaderBlock)
		{
			foreach (NameValuePair nameValuePair in shaderBlock.Members)
			{
				// The literal value $lightmap is excluded, and duplicates are dropped using
				// case-sensitive comparison.
				if (nameValuePair.Name == "map" && 
					nameValuePair.Value != @"$lightmap")
				{
					if (!_textureNames.Contains(nameValuePair.Value))
						_textureNames.Add(nameValuePair.Value);
				}
			}
		
			foreach (ShaderBlock sb in shaderBlock.SubBlocks)
			{
				sb.Accept(this);
			}
		}

		/// <summary>
		/// TextureDictionary contains Textures that are contained in the AssetFileDictionary
		/// </summary>
		public TextureDictionary Textures(AssetFileDictionary textureFiles)
		{
			TextureDictionary tex = new TextureDictionary();
		
			foreach (string name in TextureNames)
			{
				string noExtensionName = string.Empty;

				// Everything from the last '.' on is dropped and the result lower-cased:
				// "textures/base/Wall.TGA" becomes "textures/base/wall".
				if (name.LastIndexOf(".") != -1)
				{
					noExtensionName = name.Substring(0, name.LastIndexOf("."));
				}
				else
				{
					log.Debug(String.Format("Texture: \"{0}\" does not have an extension", name));
					noExtensionName = name;
				}

				string lowerNoExtensionName = noExtensionName.ToLower();

				// Only names present in textureFiles produce a Texture; missing ones are left out
				// without notice.
				if (!tex.Contains(lowerNoExtensionName) &&
					textureFiles.Contains(lowerNoExtensionName))
				{
					IAssetFile af = textureFiles[lowerNoExtensionName];
						
					Texture texture = new Texture(lowerNoExtensionName);
					texture.AssetFile = af;
							
					tex.Add(texture);
				}
			}
		
		
			return tex;
		}

	}
}
