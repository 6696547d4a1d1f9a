/*
 * Parser state for one import: a line counter that the parser raises once per physical line it
 * reads, plus read-only views of the wrapped ConversionSettings. The parameterless constructor
 * wraps the default settings.
 */
namespace QuariDor.Delimited
{
	internal class ConversionInfo
	{
		private int _CurrentLineNo;
		private ConversionSettings _ConversionSettings;

		public int CurrentLineNo
		{
			get
			{
				return _CurrentLineNo;
			}
			set
			{
				_CurrentLineNo = value;
			}
		}

		public char EscapeChar
		{
			get
			{
				return _ConversionSettings.EscapeChar;
			}
		}
		public char Delimiter
		{
			get
			{
				return _ConversionSettings.Delimiter;
			}
		}
		
		public bool HasHeader
		{
			get
			{
				return _ConversionSettings.HasHeader;
			}
		}
		public ConversionInfo(ConversionSettings conversionSettings)
		{
			_ConversionSettings = conversionSettings;
		}
		public ConversionInfo() : this(new ConversionSettings()) {}

	}
 
}
