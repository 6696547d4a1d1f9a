/*
 * Holds the header fields id, version and lumps, named to match the formats BSPFormater adds for
 * them.
 */
using QuariDor.Serialization.PackedBinary;

namespace BSPShoeDomain.RawBSP
{
	public class HeaderPart
	{
		[FormatAttribute(FormatType.String, 1, 4)]
		public string id;

		[FormatAttribute(FormatType.Int32, 2)]
		public int version;

		[FormatAttribute(FormatType.Array, 3, 17)]
		public LumpPart[] lumps;
	}
}
