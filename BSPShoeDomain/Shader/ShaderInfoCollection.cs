/*
 * Holds ShaderInfo entries in the order added and finds one by its shader's name.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
	public class ShaderInfoCollection : CollectionBase
	{
		public ShaderInfo this[int i]
		{
			get { return (ShaderInfo) List[i]; }
			set { List[i] = value; }
		}

		public void Add(ShaderInfo shaderDiscoveryInfo)
		{
			this.List.Add(shaderDiscoveryInfo);
		}
		
		/// <summary>
		/// Compares Shader.Name exactly and case-sensitively; the first match wins, and -1 means
		/// none.
		/// </summary>
		public int GetIndexOf(string shaderName)
		{
			int index = 0;

			foreach (ShaderInfo shaderInfo in this.List)
			{
				if (shaderInfo.Shader.Name == shaderName)
					return index;
				index++;
			}

			return -1;
		}
	}
}
