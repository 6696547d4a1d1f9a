using System.IO;

namespace QuariDor.Serialization.PackedBinary
{
	/// <summary>
	/// Abstract file format type. Base class for more concrete implementation.
	/// </summary>
	public abstract class Format
	{
		/// <summary>
		/// Reads one value from the reader's current position and leaves it after that value.
		/// </summary>
		public abstract object Deserialize(BinaryReader br);

		/// <summary>
		/// Size ClassFormat and ArrayFormat add up across their parts.
		/// </summary>
		public abstract int PackedSize();
		
	}
}
