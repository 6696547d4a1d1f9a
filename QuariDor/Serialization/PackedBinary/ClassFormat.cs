/*
 * Format for a class: it creates an instance, then lets each registered member format read its
 * bytes and assign the value, in the order the members were added.
 */
using System;
using System.Collections;
using System.IO;

namespace QuariDor.Serialization.PackedBinary
{
	/// <summary>
	/// Format to read a class that contains members to read into.
	/// </summary>
	public class ClassFormat : Format
	{
		private ArrayList _Formats = new ArrayList();
		private Type _Clazz;

		public Type Clazz
		{
			get
			{
				return _Clazz;
			}
		}

		#region Class Public methods

		public ClassFormat(Type clazz)
		{
			_Clazz = clazz;
		}

		#endregion

		#region Format Members

		public override object Deserialize(BinaryReader br)
		{
			object data;

			// Activator.CreateInstance needs Clazz to be a value type or have a public
			// parameterless constructor.
			data = Activator.CreateInstance(this.Clazz);
			
			// AddFormat calls must follow the byte layout, because each member format consumes the
			// next bytes from the reader.
			foreach(MemberFormat format in _Formats)
			{
				format.Deserialize(br, data);
			}
			return data;
		}

	
		#endregion

		#region Format Members

		public override int PackedSize()
		{
			int size = 0;
			foreach(MemberFormat format in _Formats)
			{
				size += format.PackedSize();
			}
			return size;
		}

		#endregion

		public void AddFormat(string memberName, Format format)
		{
			_Formats.Add(new MemberFormat(memberName, Clazz, format));
		}
	}
}
