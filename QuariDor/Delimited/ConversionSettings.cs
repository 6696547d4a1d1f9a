/*
 * Immutable delimited-text options: the delimiter, the escape char, and the header and
 * fixed-row-length flags, all set only through the constructors.
 */
namespace QuariDor.Delimited
{
	public class ConversionSettings
	{
		char _EscapeChar;
		char _Delimiter;
		bool _HasHeader;
		bool _HasFixedRowLength;

		public char EscapeChar
		{
			get
			{
				return _EscapeChar;
			}
		}
		public char Delimiter
		{
			get
			{
				return _Delimiter;
			}
		}
		public bool HasHeader
		{
			get
			{
				return _HasHeader;
			}
		}
		public bool HasFixedRowLength
		{
			get
			{
				return _HasFixedRowLength;
			}
		}
		
		public ConversionSettings(char delimiter, char escapeChar, bool hasHeader, bool hasFixedRowLength)
		{
			_Delimiter = delimiter;
			_EscapeChar = escapeChar;
			_HasHeader = hasHeader;
			_HasFixedRowLength = hasFixedRowLength;
		}
		/// <summary>
		/// Chains to the four-argument constructor with both flags true, then its body overwrites
		/// them, so this overload ends with HasHeader and HasFixedRowLength false.
		/// </summary>
		public ConversionSettings(char delimiter, char escapeChar) : this(delimiter, escapeChar, true, true)
		{
			_Delimiter = delimiter;
			_EscapeChar = escapeChar;
			_HasHeader = false;
			_HasFixedRowLength = false;

		}
		/// <summary>
		/// Defaults are a comma delimiter, a double-quote escape char, and both flags true.
		/// </summary>
		public ConversionSettings() : this(',', '"', true, true)
		{
		}
	}
}
