/*
 * Binary record of two packed Int32 fields, offset then length, numbered 1 and 2 by their Format
 * attributes.
 */
using System;
using System.Runtime.InteropServices;
using QuariDor.Serialization.PackedBinary;

namespace BSPShoeDomain.RawBSP
{
	[StructLayoutAttribute(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
	public struct LumpPart
	{
		[FormatAttribute(FormatType.Int32, 1)]
		public int offset;

		[FormatAttribute(FormatType.Int32, 2)]
		public int length;
	}
}
