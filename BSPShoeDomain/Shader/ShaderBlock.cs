/*
 * Models one brace-delimited shader block as its key/value members plus nested sub-blocks, forming
 * a tree that IShaderBlockVisitor implementations walk.
 */
using System.Collections;

namespace BSPShoeDomain.Shader
{
	public class ShaderBlock
	{
		private ShaderBlockCollection _SubBlocks = new ShaderBlockCollection();

		public ShaderBlockCollection SubBlocks
		{
			get { return _SubBlocks; }
		}

		private NameValuePairCollection _Members =
			new NameValuePairCollection();

		public NameValuePairCollection Members
		{
			get { return _Members; }
		}

		/// <summary>
		/// Only this block is handed to the visitor; each visitor's Visit descends into SubBlocks
		/// itself, as both extractors do.
		/// </summary>
		public void Accept(IShaderBlockVisitor shaderBlockVisitor)
		{
			shaderBlockVisitor.Visit(this);
		}
	}

	public class ShaderBlockCollection : CollectionBase
	{
	
		public ShaderBlock this[int i]
		{
			get { return (ShaderBlock) List[i]; }
			set { List[i] = value; }
		}
	
		public void Add(ShaderBlock shaderBlock)
		{
			this.List.Add(shaderBlock);
		}
	}
}
