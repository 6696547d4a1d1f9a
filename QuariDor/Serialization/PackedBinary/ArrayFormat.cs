using System;
using System.IO;

namespace QuariDor.Serialization.PackedBinary
{
	/// <summary>
	/// Format to read an array of fixed size elements. All elements are of the
	/// same type
	/// </summary>
	public class ArrayFormat : Format
	{
		/// <summary>
		/// Its Clazz is the element type of the array built on read.
		/// </summary>
		private ClassFormat _ElementFormat;
		private int _Size;

		public ArrayFormat(ClassFormat classFormat, int size)
		{
			_ElementFormat = classFormat;
			_Size = size;
		}

		#region Format Members

		public override object Deserialize(BinaryReader br)
		{
			// A size of 0 yields an empty array and reads nothing.
			Array data = Array.CreateInstance(_ElementFormat.Clazz, _Size);
			
			for (int i = 0; i < _Size; i++)
			{
				// Elements are read back to back in index order.
				data.SetValue(_ElementFormat.Deserialize(br), i);
			}
			return data;
		}

		#endregion

		#region Format Members

		public override int PackedSize()
		{
			// For example, elements of 8 bytes with a size of 3 take 24 bytes.
			return _ElementFormat.PackedSize() * _Size;
		}

		#endregion
	}
}
