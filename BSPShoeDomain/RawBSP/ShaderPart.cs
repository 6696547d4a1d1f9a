/*
 * Binary record of a C-string shader name and two Int32 fields, flags and contents. Their Format
 * attributes number them 1 to 3, and Pack=1 leaves no padding.
 */
using System;
using System.Runtime.InteropServices;
using QuariDor.Serialization.PackedBinary;

namespace BSPShoeDomain.RawBSP
{
	[StructLayoutAttribute(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=1)]
	public struct ShaderPart
	{
		[FormatAttribute(FormatType.CString, 1, 64)]
			public string shaderName;
		[FormatAttribute(FormatType.Int32, 2)]
			public int flags;	// surface flags
		[FormatAttribute(FormatType.Int32, 3)]
			public int contents;
	}
}
