/*
 * Value kinds that a FormatAttribute can name for a member.
 */
using System;

namespace QuariDor.Serialization.PackedBinary
{
	public enum FormatType
	{
		Int32,
		String,
		CString,
		Array
	}
}
