/*
 * Walks a shader block tree, collecting sky box side names from every skyparms line, then resolves
 * them against available texture files. Visit fills TextureNames and FarBoxName, and
 * FarboxTextures reads TextureNames, so it belongs after the walk; Clear resets one instance for
 * reuse.
 */
using System;
using System.Collections.Specialized;

using BSPShoeDomain.Discovery.AssetFile;

namespace BSPShoeDomain.Shader
{
	public class ShaderFarBoxExtractor : IShaderBlockVisitor
	{

		private StringCollection _TextureNames = new StringCollection();

		public StringCollection TextureNames
		{
			get { return _TextureNames; }
		}

		private string _FarBoxName = string.Empty;

		public string FarBoxName
		{
			get { return _FarBoxName; }
		}
		
		public bool HasFarBox
		{
			// Exactly six names means one skyparms line was found; two such lines give twelve
			// names and report false.
			get { return _TextureNames.Count == 6; }
		}
		
		public void Clear()
		{
			_TextureNames.Clear();
			_FarBoxName = String.Empty;
		}
		
		public void Visit(ShaderBlock shaderBlock)
		{
			foreach (NameValuePair nameValuePair in shaderBlock.Members)
			{
				if (nameValuePair.Name == "skyparms")
				{
					// The base name is the trimmed value's first space-separated token: "env/night
					// 512 -" gives "env/night", then env/night_bk, env/night_dn and the other four
					// sides.
					int end = nameValuePair.Value.Trim().IndexOf(" ");
					string name = end == -1 ?
						nameValuePair.Value.Trim() :
						nameValuePair.Value.Trim().Substring(0, end);
					
					_TextureNames.Add(name + "_bk");
					_TextureNames.Add(name + "_dn");
					_TextureNames.Add(name + "_ft");
					_TextureNames.Add(name + "_lf");
					_TextureNames.Add(name + "_rt");
					_TextureNames.Add(name + "_up");
					
					// When several skyparms lines appear, the last one visited sets FarBoxName.
					_FarBoxName = name;
				}
			}
			
			foreach (ShaderBlock sb in shaderBlock.SubBlocks)
			{
				sb.Accept(this);
			}

		}

		public TextureDictionary FarboxTextures(AssetFileDictionary textureFiles)
		{
			TextureDictionary ret = new TextureDictionary();

			foreach (string name in TextureNames)
			{
				string lowerName = name.ToLower();

				// Lookup uses the lower-cased name; sides with no matching file are left out, and
				// names already added are skipped.
				if (!ret.Contains(lowerName) && textureFiles.Contains(lowerName))
				{
					IAssetFile af = textureFiles[lowerName];

					Texture tex = new Texture(lowerName);
					tex.AssetFile = af;

					ret.Add(tex);
				}
			}
			
			return ret;
		}
	}
}
