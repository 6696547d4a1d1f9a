/*
 * Maps shader names to ShaderInfoLifetime entries for lookup by name.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
	public class ShaderInfoLifetimeDictionary : DictionaryBase
	{
		public ShaderInfoLifetime this[string shaderName]
		{
			get{ return (ShaderInfoLifetime) this.Dictionary[shaderName]; }
			set{ this.Dictionary[shaderName] = value; }
		}
		
		public bool Contains(string shaderName)
		{
			return this.Dictionary.Contains(shaderName);
		}

		public void Add(ShaderInfoLifetime shaderInfoLifetime)
		{
			// The key is the current shader's name at the time of Add; a later
			// ReplaceCurrentShader does not re-key the entry, and a duplicate name throws
			// ArgumentException.
			this.Dictionary.Add(shaderInfoLifetime.Shader.Name, shaderInfoLifetime);
		}
		
		public ICollection Values()
		{
			return this.Dictionary.Values;
		}	
	}
}
