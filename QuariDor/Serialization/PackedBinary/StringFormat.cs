using System;
using System.IO;
using System.Text;

namespace QuariDor.Serialization.PackedBinary
{
	public class StringFormat : Format
	{
		private int _CharCount;
		private bool _ConvertFromCEncoded = true;
		
		public StringFormat(int charCount)
		{
			_CharCount = charCount;
		}
		
		public override object  Deserialize(BinaryReader br)
		{

			StringBuilder sb = new StringBuilder();
			
			// Reads the characters using BinaryReader.ReadChars().
			// There can never be anything after \0, since trailing null characters get appended with C programs.
			sb.Append(br.ReadChars(_CharCount));
			// Text from the first NUL on is dropped, for example "ab\0cd" becomes "ab".
			if (_ConvertFromCEncoded)
			{
				ConvertCEncoded(sb);
			}
			return sb.ToString();
		}


		public void ConvertCEncoded(StringBuilder sb)
		{
			// With no NUL the text is left whole.
			int index = sb.ToString().IndexOf("\0");
			if (index >= 0)
			{
				sb.Length = index;
			}
		}

		#region Format Members

		public override int PackedSize()
		{
			return _CharCount;
		}

		#endregion
	}
}
