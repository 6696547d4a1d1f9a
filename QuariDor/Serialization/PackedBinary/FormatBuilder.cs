/*
 * Builder type whose only member is a parameterless constructor.
 */
namespace QuariDor.Serialization.PackedBinary
{
	public class FormatBuilder
	{
		public FormatBuilder()
		{
		}
	}
}
