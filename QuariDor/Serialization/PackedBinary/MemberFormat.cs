/*
 * Binds one named field or writable property of a class to a Format. The constructor resolves and
 * checks the member by reflection; Deserialize reads a value with the format and stores it on the
 * given object.
 */
using System;
using System.IO;
using System.Reflection;

namespace QuariDor.Serialization.PackedBinary
{
	internal class MemberFormat
	{
		private string _MemberName;
		private Format _Format;
		private MemberInfo _Member;
		
		public void Deserialize(BinaryReader br, object obj)
		{
			object value;
			
			value = _Format.Deserialize(br);
			if (_Member.MemberType == MemberTypes.Property)
			{
				PropertyInfo propertyInfo = _Member as PropertyInfo;
				// The null index argument is for a non-indexed property.
				propertyInfo.SetValue(obj, value, null);
			}
			else if (_Member.MemberType == MemberTypes.Field)
			{
				FieldInfo fieldInfo = _Member as FieldInfo;
				fieldInfo.SetValue(obj, value);
			}
		}
		
		public int PackedSize()
		{
			return _Format.PackedSize();
		}
		
		public MemberFormat(string memberName, Type clazz, Format format)
		{
			// GetMember finds only public members by default; a missing name or an overloaded one
			// gives a length other than 1, which throws.
			MemberInfo[] members = clazz.GetMember(memberName);
			if (members == null || members.Length != 1)
			{
				throw new ArgumentException("Member '" + memberName + "' is not a valid member type. It should have exactly one member on the class '" + clazz.Name + "'.");
			}
			MemberInfo member = members[0];
			if (member.MemberType != MemberTypes.Property
				&& member.MemberType != MemberTypes.Field)
			{
				throw new ArgumentException("Member '" + memberName + "' is not a valid member type. It should be property of field.");
			}
			
			if (member.MemberType == MemberTypes.Property
				&& ! ((PropertyInfo) member).CanWrite)
			{
				throw new ArgumentException("Member '" + memberName + "' is not writable.");
			}
			
			_MemberName = memberName;
			_Member = member;
			_Format = format;
		}
	}
}
