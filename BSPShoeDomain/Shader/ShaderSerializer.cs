/*
 * Parses shader script text into TextureShaders. Comments are stripped first; then the text before
 * each top-level '{' becomes a shader name. DeserializeBlock reads up to the matching '}',
 * recursing on nested braces, and splits each line into a key and an optional value.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace BSPShoeDomain.Shader
{
	public class ShaderSerializer
	{
		/// <summary>
		/// The key is the first run of word characters; the value is whitespace-separated tokens of
		/// word characters, '/', '.', '$' or '-', so "map textures/base/wall.tga" gives "map" and
		/// "textures/base/wall.tga".
		/// </summary>
		private static Regex _KeyValueRegex =
			new Regex(@"(\w+)\s*([\w/\.$-]+(\s+[\w/\.$-]+)*)?",RegexOptions.Compiled);
		private static Regex _MultiLineCommentRegex =
			new Regex(@"/\*.*?\*/",RegexOptions.Compiled|RegexOptions.Singleline);
		private static Regex _SingleLineCommentRegex =
			new Regex(@"//[^\r\n]*",RegexOptions.Compiled);

		public ShaderCollection Deserialize(string shaderFile)
		{
			shaderFile = RemoveComments(shaderFile);
						
			ShaderCollection shaders = new ShaderCollection();
			
			TextReader tr = new StringReader(shaderFile);
			StringBuilder buffer = new StringBuilder();
			
			int ci;
			
			while ((ci = tr.Read()) != -1)
			{
				char c = (char) ci;
				
				if (c == '{')
				{
					string shaderName = buffer.ToString().Trim();
					// Clearing the buffer keeps text after this block's closing brace out of the
					// next shader's name.
					buffer.Length = 0;
					
					TextureShader shader = new TextureShader(shaderName);
					shader.MainShaderBlock = DeserializeBlock(tr);
					shaders.Add(shader);
					
				}
				else
				{
					buffer.Append(c);
				}
			}
			
			return shaders;
		}

		internal ShaderBlock DeserializeBlock(TextReader tr)
		{
			ShaderBlock sb = new ShaderBlock();
			StringBuilder buffer = new StringBuilder();
			
			string key;
			string value;
			
			int ci;
			
			while ((ci = tr.Read()) != -1)
			{
				char c = (char) ci;
				
				if (c == '{')
				{
					ShaderBlock subBlock = DeserializeBlock(tr);
					sb.SubBlocks.Add(subBlock);
				}
				else if (c == '}')
				{
					// Flushing the pending line here lets a member share a line with the closing
					// brace.
					ReadLine(buffer.ToString(), out key, out value);
					
					if (key.Length > 0)
					{
						sb.Members.Add(key, value);
					}
					
					return sb;
				}
				else if (c == '\r' || c == '\n')
				{
					ReadLine(buffer.ToString(), out key, out value);
					
					if (key.Length > 0)
					{
						sb.Members.Add(key, value);
					}

					if (c == '\r' && tr.Peek() == '\n')
					{
						tr.Read();
					}
					
					buffer.Length = 0;
				}
				else
				{
					buffer.Append(c);
				}
			}
			
			// Input that ends inside a block throws, rather than returning a partial tree.
			throw new ApplicationException("Reached end of file before block finished.");
		}

		internal void ReadLine(string line, out string key, out string value)
		{
			// An unmatched line, such as a blank one, leaves both groups empty, and callers skip
			// an empty key.
			Match m = _KeyValueRegex.Match(line);
			key = m.Groups[1].Value;
			value = m.Groups[2].Value;
		}
		
		/// <summary>
		/// Reads to the end of the reader, not one line: "  map  a b" gives key "map" and value "a
		/// b", with leading spaces and tabs dropped.
		/// </summary>
		internal void ReadLine(TextReader tr, out string key, out string value)
		{
			int ci;
			
			if ((ci = tr.Peek()) != -1)
			{
				char c = (char) ci;
				
				if (c == '\r' || c == '\n')
				{
					key = string.Empty;
					value = string.Empty;
					return;
				}
			}

			StringBuilder keyBuilder = new StringBuilder();
			StringBuilder valueBuilder = new StringBuilder();
			StringBuilder whichBuilder = keyBuilder;

			while ((ci = tr.Read()) != -1)
			{
				char c = (char) ci;

				if (ci == 0x09 || ci == 0x20)
				{
					if (whichBuilder == keyBuilder)
					{
						if (whichBuilder.Length > 0) whichBuilder = valueBuilder;
					}
					else
					{
						if (whichBuilder.Length > 0) whichBuilder.Append(c);
					}
				}
				else
				{
					whichBuilder.Append(c);
				}
			}
			
			key = keyBuilder.ToString();
			value = valueBuilder.ToString().Trim();
		}

		internal string RemoveComments(string shaderFile)
		{
			shaderFile = _MultiLineCommentRegex.Replace(shaderFile, String.Empty);
			shaderFile = _SingleLineCommentRegex.Replace(shaderFile, String.Empty);
			return shaderFile;
		}
	}
}
