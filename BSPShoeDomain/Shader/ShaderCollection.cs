/*
 * Holds parsed TextureShaders in file order and finds one by name.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
	public class ShaderCollection : CollectionBase
	{
		public TextureShader this[int i]
		{
			get { return (TextureShader) List[i]; }
			set { List[i] = value; }
		}

		public void Add(TextureShader shader)
		{
			this.List.Add(shader);
		}

		/// <summary>
		/// Linear scan using exact, case-sensitive equality; returns the first match's position, or
		/// -1 when none matches.
		/// </summary>
		public int GetIndexOf(string shaderName)
		{
			int index = 0;

			foreach (TextureShader shader in this.List)
			{
				if (shader.Name == shaderName)
					return index;
				index++;
			}

			return -1;
		}
	}
}
