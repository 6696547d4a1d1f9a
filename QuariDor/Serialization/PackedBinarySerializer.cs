/*
 * Serializer type whose only member is a parameterless constructor.
 */
namespace QuariDor.Serialization
{
	public class PackedBinarySerializer
	{
		public PackedBinarySerializer()
		{
		}
	}
}
