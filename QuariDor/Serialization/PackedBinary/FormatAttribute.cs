/*
 * Attribute recording a FormatType with an optional position and count; the constructors chain, so
 * any value not passed stays 0.
 */
using System;

namespace QuariDor.Serialization.PackedBinary
{
	public class FormatAttribute : Attribute
	{
		private FormatType  _FormatType;
		private int _Position;
		private int _Count;
		public FormatAttribute(FormatType formatType)
		{
			_FormatType  = formatType;
		}
		public FormatAttribute(FormatType formatType, int position) : this(formatType)
		{
			_Position = position;
		}
		public FormatAttribute(FormatType formatType, int position, int count) : this(formatType, position)
		{
			_Count = count;
		}
	}
}
