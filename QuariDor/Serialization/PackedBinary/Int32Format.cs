/*
 * Reads one Int32 through BinaryReader, which consumes four little-endian bytes, matching a
 * PackedSize of 4.
 */
using System.IO;

namespace QuariDor.Serialization.PackedBinary
{
	public class Int32Format : Format
	{
		public override object Deserialize(BinaryReader br)
		{
			return br.ReadInt32();

		}

		#region Format Members

		public override int PackedSize()
		{
			return 4;
		}

		#endregion
	}
}
