/*
 * Builds a four-column table (name, file location, pure, asset type) from assets merged across
 * maps. Sounds are added first, then textures. A texture backed by a shader adds rows for the
 * shader's script file, for every texture its stages reference, and for any farbox textures,
 * instead of a row for itself. Rows are held in a hashtable keyed by name, so the first row added
 * for a name wins, and the rows are sorted at the end.
 */
using System;
using System.Collections;
using BSPShoeDomain.Discovery.AssetFile;
using BSPShoeDomain.Shader;
using BSPShoeDomain.Discovery;
using BSPShoeDomain.MultiMap;
using QuariDor.Delimited;

namespace BSPShoeDomain.Export 
{
	public class CSVExport
	{
		public Table BuildCSVTable(MultiMapContainer assets,GameAssetInfo gameAssetInfo) 
		{
			Table table = new Table();

			table.HeaderRow = new Row(new string[]{"Name","File Location","Pure","Asset Type"});

			// Because sounds are added before textures, a sound row wins over any later row that
			// has the same name.
			Hashtable rows = new System.Collections.Hashtable();
						
			// get sounds sort them and add
			ArrayList sounds = new ArrayList(assets.Sounds.Values());
			// This sort only decides which entry with a duplicate name reaches the hashtable
			// first; the final order comes from sorting the rows below.
			sounds.Sort();
			foreach (MultiMapAsset asset in sounds) 
			{
				Sound sound = (Sound)asset.MapAsset;
				string name = sound.Name;
				string location = "";
				string pure = "no";
				if (sound.AssetFile != null) 
				{
					location = sound.AssetFile.FullName;
					if (IsPureAsset(sound.AssetFile)) 
					{
						pure = "yes";
					}
				}
				
				if (!rows.ContainsKey(name)) 
				{
					rows.Add(name,new Row(new string[]{name,location,pure,BuildAssetTypeText(AssetType.Sound)}));
				}
			}

		
			// get textures sort them and add
			ArrayList textures = new ArrayList(assets.Textures.Values());
			textures.Sort();
			foreach (MultiMapAsset asset in textures) 
			{
				Texture texture = (Texture)asset.MapAsset;
				
				if (texture.ShaderInfo != null) 
				{
					// texture has a shader add that first
					string shaderName = texture.ShaderInfo.AssetFile.RelativeName;
					if (!rows.ContainsKey(shaderName)) 
					{
						rows.Add(shaderName,new Row(new string[]{shaderName,texture.ShaderInfo.AssetFile.FullName,BuildPureText(texture.ShaderInfo.AssetFile),BuildAssetTypeText(AssetType.Shader)}));
					}

					// now get all the textures used in the shader and add them
					// too
					ShaderTextureExtractor extractor = new ShaderTextureExtractor();
					texture.ShaderInfo.Shader.MainShaderBlock.Accept(extractor);
					
					// Texture names found in the shader's stages are resolved against the game's
					// texture index.
					TextureDictionary sourceTextures = extractor.Textures(gameAssetInfo.Textures);
					
					foreach (Texture sourceTexture in sourceTextures.Values()) 
					{
						string sourceTextureName = sourceTexture.Name;
						string sourceTextureLocation = "";
						string sourceTexturePure = "no";
						// A texture with no asset file gets an empty location and "no" for pure.
						if (sourceTexture.AssetFile != null)
						{
							sourceTextureLocation = sourceTexture.AssetFile.FullName;
							sourceTexturePure = BuildPureText(sourceTexture.AssetFile);
						}
						
						if (!rows.ContainsKey(sourceTextureName)) 
						{
							rows.Add(sourceTextureName,new Row(new string[]{sourceTextureName,sourceTextureLocation,sourceTexturePure,BuildAssetTypeText(AssetType.Texture)}));
						}

					}

					// now get all the farbox texture used in the shader and add them
					// too
					ShaderFarBoxExtractor shaderFarBoxExtractor = new ShaderFarBoxExtractor();
					texture.ShaderInfo.Shader.MainShaderBlock.Accept(shaderFarBoxExtractor);
					if (shaderFarBoxExtractor.HasFarBox) 
					{
						TextureDictionary farboxSourceTextures = shaderFarBoxExtractor.FarboxTextures(gameAssetInfo.Textures);
					
						foreach (Texture sourceTexture in farboxSourceTextures.Values()) 
						{
							string sourceTextureName = sourceTexture.Name;
							string sourceTextureLocation = "";
							string sourceTexturePure = "no";
							if (sourceTexture.AssetFile != null)
							{
								sourceTextureLocation = sourceTexture.AssetFile.FullName;
								sourceTexturePure = BuildPureText(sourceTexture.AssetFile);
							}
						
							if (!rows.ContainsKey(sourceTextureName)) 
							{
								rows.Add(sourceTextureName,new Row(new string[]{sourceTextureName,sourceTextureLocation,sourceTexturePure,BuildAssetTypeText(AssetType.Texture)}));
							}
						}
					}
				}
				else 
				{
					string name = texture.Name;
					string location = "";
					string pure = "no";
					if (texture.AssetFile != null) 
					{
						location = texture.AssetFile.FullName;
						if (IsPureAsset(texture.AssetFile)) 
						{
							pure = "yes";
						}
					}
					
					if (!rows.ContainsKey(name)) 
					{
						rows.Add(name,new Row(new string[]{name,location,pure,BuildAssetTypeText(AssetType.Texture)}));
					}
				}
			}

			ArrayList sortedRows = new ArrayList(rows.Values);
			// The final order comes from Row comparison, not from the order in which rows were
			// inserted.
			sortedRows.Sort();

			table.Rows.AddRange((Row[])sortedRows.ToArray(typeof(Row)));

			return table;
		}

		private bool IsPureAsset(IAssetFile assetFile) 
		{
			// Pure means full access, which PK3Discoverer reports for every archive entry.
			return assetFile.AssetAccess == AssetAccess.Full;
		}

		private string BuildPureText(IAssetFile assetFile) 
		{
			if (IsPureAsset(assetFile)) 
			{
				return "yes";
			}
			return "no";
		}

		private string BuildAssetTypeText(AssetType assetType) 
		{
			// This yields the enum member name, for example "Texture".
			return Enum.GetName(typeof(AssetType),assetType);
		}
	}
}
