/*
 * Maps shader names to ShaderInfo over a Hashtable, keyed by each wrapped shader's Name; a missing
 * name reads back as null.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
	public class ShaderInfoDictionary : DictionaryBase
	{
		public ShaderInfo this[string shaderName]
		{
			get{ return (ShaderInfo) this.Dictionary[shaderName]; }
			set{ this.Dictionary[shaderName] = value; }
		}
		
		public bool Contains(string shaderName)
		{
			return this.Dictionary.Contains(shaderName);
		}

		/// <summary>
		/// Adding a second info with the same shader name throws ArgumentException; the indexer
		/// setter replaces the entry instead.
		/// </summary>
		public void Add(ShaderInfo shaderInfo)
		{
			this.Dictionary.Add(shaderInfo.Shader.Name, shaderInfo);
		}

		public ICollection Values()
		{
			return this.Dictionary.Values;
		}
	}
}
