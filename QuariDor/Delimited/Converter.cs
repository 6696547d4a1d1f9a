using QuariDor.Utility;
using System.Collections;
using System.IO;
using System;
using System.Text;

namespace QuariDor.Delimited
{
	/// <summary>
	/// Converts between CSV Files and CsvTables
	/// </summary>
	public class Converter
	{
		/// <summary>
		/// Wraps the text in a reader, so both overloads parse the same way.
		/// </summary>
		public Table Import(string delimitedString, ConversionSettings conversionSettings)
		{
			StringReader sr = new StringReader(delimitedString);
			return Import(sr, conversionSettings);
		}
		
		public Table Import(TextReader delimitedReader, ConversionSettings conversionSettings)
		{
			Table csvTable = new Table();

			// we will need to know what we are supposed to do with extra
			// commas in columns
			ConversionInfo conversionInfo = new ConversionInfo(conversionSettings);

			// if the CSV file has a header, pull it off into the table header
			if (delimitedReader.Peek() > 0 && conversionInfo.HasHeader)
			{
				// The header goes through the same parser, so it may hold escaped cells. A header
				// with duplicate names throws in the HeaderRow setter.
				Row headerRow = GetNextRow(delimitedReader, conversionInfo);
				csvTable.Rows.HeaderRow = headerRow;
			}
			
			// for each remaining row, pull it off and stick it 
			//  in the table as a Row
			while (delimitedReader.Peek() > 0)
			{
				Row row = GetNextRow(delimitedReader, conversionInfo);
				csvTable.Rows.Add(row);
			}

			return csvTable;
		}

		/// <summary>
		/// Reads one logical row, which spans several physical lines when an escaped cell holds a
		/// line break. The row's LineNo is the last physical line read, but the error message uses
		/// the line where the row began.
		/// </summary>
		private Row GetNextRow(TextReader tr, ConversionInfo conversionInfo)
		{
			String currentRow = tr.ReadLine();
			conversionInfo.CurrentLineNo++;
			int locationOfRow = conversionInfo.CurrentLineNo;
			ArrayList cells = new ArrayList();
			char currentChar = ' ';
			int currentLineIndex = 0;
			bool isEscaped = false;
			bool isEndOfRow = false;

			StringBuilder sb = new StringBuilder();
			
			while (true)
			{
				if (currentLineIndex < currentRow.Length) 
				{
					currentChar = currentRow[currentLineIndex];
				}
				else 
				{
					isEndOfRow = true;
				}
				// a doubled escape char stands for the char itself, but alone in a cell it is an empty cell
				if (!isEndOfRow && currentChar.Equals(conversionInfo.EscapeChar)
					&& currentLineIndex + 1 < currentRow.Length && currentRow[currentLineIndex + 1].Equals(conversionInfo.EscapeChar)
					&& (isEscaped || sb.Length > 0 || (currentLineIndex + 2 < currentRow.Length && !currentRow[currentLineIndex + 2].Equals(conversionInfo.Delimiter))))
				{
					// For example, `quote ""Lord"" test` gives `quote "Lord" test`, while in
					// `a,"",1` the pair followed by the delimiter is an empty cell.
					sb.Append(currentChar);
					currentLineIndex += 2;
					continue;
				}
				if (isEscaped)
				{
					if (isEndOfRow)
					{
						// this should never happen when escaped
						if (tr.Peek() == -1)
						{
							throw new ApplicationException("Data ended while reading escaped row. Line: " + locationOfRow + ".");
						}
						// ReadLine strips the line break, so an embedded break always comes back
						// as Environment.NewLine, whatever the file used.
						sb.Append(Environment.NewLine);
					}
					else 
					{
						if (currentChar.Equals(conversionInfo.EscapeChar))
						{
							isEscaped = false;
						}
						else 
						{
							sb.Append(currentChar);
						}
					}
				}
				else 
				{
					if (isEndOfRow) // if the row ends after a delimiter... for instance "Dwarf,Dwarf Lord,"
					{
						// For example, "Dwarf,Dwarf Lord," ends here, and the add after the loop
						// gives it a third, empty cell.
						break;
					}
					else
					{
						if (currentChar.Equals(conversionInfo.EscapeChar))
						{
							isEscaped = true;
						}
						else if (currentChar.Equals(conversionInfo.Delimiter))
						{
							cells.Add(sb.ToString());
							sb.Length = 0;
						}
						else
						{
							sb.Append(currentChar);
						}
					}	
				}
				if (isEndOfRow)
				{
					// move on to next line
					currentRow = tr.ReadLine();
					conversionInfo.CurrentLineNo++;
					currentLineIndex = 0;
					isEndOfRow = false;
				}
				else 
				{
					currentLineIndex++;
				}
			}
			// The last cell is added here, so an empty line still gives one empty cell.
			cells.Add(sb.ToString());
			return new Row((string[])cells.ToArray(typeof(String)), conversionInfo.CurrentLineNo);
		}
		
		/// <summary>
		/// Write overload
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="csvTable"></param>
		public void Export(TextWriter writer, Table csvTable, ConversionSettings conversionSettings)
		{
			// write out header if there is one
			bool firstRow = true;
			// firstRow keeps line breaks between rows only, so the output has no trailing line
			// break.
			if (conversionSettings.HasHeader && csvTable.HeaderRow != null)
			{
				ExportRow(writer, csvTable.HeaderRow, conversionSettings);
				firstRow = false;
			}
			
			foreach (Row row in csvTable.Rows)
			{
				if (!firstRow)
				{
					writer.Write(Environment.NewLine);
				}
				ExportRow(writer, row, conversionSettings);
				firstRow = false;
			}
		}

		private void ExportRow(TextWriter writer, Row row, ConversionSettings conversionSettings)
		{
			bool firstCell = true;
			foreach (string cell in row)
			{
				if (!firstCell)
				{
					writer.Write(conversionSettings.Delimiter);
				}
				// Escape characters are doubled first. The cell is wrapped only when it holds the
				// delimiter or a line break, so a cell with only quotes is doubled but not
				// wrapped.
				string escapedCell = cell.Replace(Convert.ToString(conversionSettings.EscapeChar), Convert.ToString(conversionSettings.EscapeChar) + Convert.ToString(conversionSettings.EscapeChar));
				if (escapedCell.IndexOf(conversionSettings.Delimiter) != -1
					|| escapedCell.IndexOf(Environment.NewLine) != -1)
				{
					escapedCell = Convert.ToString(conversionSettings.EscapeChar) + escapedCell + Convert.ToString(conversionSettings.EscapeChar);
				}
				writer.Write(escapedCell);
				firstCell = false;
			}
		}

	}
}
