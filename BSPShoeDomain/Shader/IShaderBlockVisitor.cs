/*
 * Declares one callback, Visit, through which a ShaderBlock is passed to a visitor.
 */
namespace BSPShoeDomain.Shader
{
	public interface IShaderBlockVisitor
	{
		void Visit(ShaderBlock shaderBlock);
	}
}
