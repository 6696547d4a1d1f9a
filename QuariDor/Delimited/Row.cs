using System;
using System.Collections;

namespace QuariDor.Delimited
{
	/// <summary>
	/// Wraps an array of strings into a row class so you can use the row in data binding
	///		and see the line number it was on. (Also you can specify the properties.)
	/// </summary>
	public class Row : IEnumerable, IComparable
	{
		/// <summary>
		/// Kept by reference, so later changes to the passed array show in this row.
		/// </summary>
		private String[] _Cells;
		/// <summary>
		/// Stays 0 when the row is built without a line number.
		/// </summary>
		private int _LineNo;
		private RowCollection _RowCollection;

		public RowCollection RowCollection
		{
			get
			{
				return _RowCollection;
			} 
			set 
			{
				_RowCollection = value;
			}
		}

		public int LineNo
		{
			get 
			{
				return _LineNo;
			}
		}

		public int Count
		{
			get
			{
				return _Cells.Length;
			}
		}

		/// <summary>
		/// Flags if the row has any cells with identical text. For instance, if a CsvRow actually represents
		///   a header row, no two cells should have the same text.
		/// </summary>
		public bool HasDuplicateCellValues
		{
			// Compares every pair of cells with case-sensitive String.Equals; null cells never
			// count as duplicates.
			get
			{
				for (int i=0; i<_Cells.Length; i++)
				{
					for (int i2 = i+1; i2 < _Cells.Length; i2++)
					{
						if (_Cells[i] != null && _Cells[i2] != null && _Cells[i].Equals(_Cells[i2]))
						{
							return true;
						}
					}
				}
				return false;
			}
		}
		public String FirstDuplicateCellValue
		{
			get
			{
				// Scans by first index, so {"a","b","b","a"} gives "a" (cells 0 and 3) before the
				// "b" pair. Null means no duplicate, never a duplicated null cell.
				for (int i=0; i<_Cells.Length; i++)
				{
					for (int i2 = i+1; i2 < _Cells.Length; i2++)
					{
						if (_Cells[i] != null && _Cells[i2] != null && _Cells[i].Equals(_Cells[i2]))
						{
							return _Cells[i];
						}
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Finds the index of the cell that contains CellText.
		///		If there are more than one cell with CellText in it, returns the first one.
		///		If no index is found, returns -1. 
		/// </summary>
		public int GetCellIndex(String cellText)
		{
			for (int i=0; i<_Cells.Length; i++)
			{
				// A null cellText matches the first null cell rather than failing.
				if ((_Cells[i] == null && cellText == null)
					|| (_Cells[i] != null && _Cells[i].Equals(cellText)))
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Gets or sets the cell at the given index.
		/// </summary>
		public string this[int cell]
		{
			get
			{
				// An index outside the cell array throws IndexOutOfRangeException.
				return _Cells[cell];
			}
			set
			{
				_Cells[cell] = value;
			}
		}
		
		public string this[string columnName]
		{
			get
			{
				// The name is resolved against the header row of the owning collection, not
				// against this row.
				return this[GetColumnByName(columnName)];
			}
			set
			{
				this[GetColumnByName(columnName)] = value;
			}
		}
	
		/// <summary>
		/// Constructor to specify the cells (strings) in the row and the line # it came from
		/// </summary>
		public Row(string[] cells, int lineNo) : this(cells)
		{
			_LineNo = lineNo;
		}
		/// <summary>
		/// Constructor to specify the cells (strings) in the row
		/// </summary>
		public Row(string[] cells)
		{
			// Null is stored as given; Count and the indexers then fail on use.
			_Cells = cells;
		}

		private int GetColumnByName(string columnName)
		{
			// Needs both an owning RowCollection and a header row in it; otherwise throws
			// ArgumentException.
			if (_RowCollection == null) 
			{
				throw new ArgumentException("Cannot get column name. The row is not attached to a RowCollection.");
			}
			else if (_RowCollection.HeaderRow == null)
			{
				throw new ArgumentException("Cannot get column name. The row is not attached to a RowCollection with a Header.");
			}
			int index = _RowCollection.HeaderRow.GetCellIndex(columnName);
			if (index == -1)
			{
				// Thrown when no header cell equals the name, so misspellings fail loudly instead
				// of returning -1.
				throw new ArgumentException("No matching column name (" + columnName + ") could be found.", "columnName");
			}
			return index;
		}
		
		// maps the enumerator to the underlying string[] implementation
		public IEnumerator GetEnumerator()
		{
			// Yields the cells in column order.
			return _Cells.GetEnumerator();
		}

		public int CompareTo(object obj)
		{
			Row r = obj as Row;
			if (r != null)
			{
				// Orders rows by their first cell alone; this row needs at least one cell and a
				// non-null first cell, and a null cell in the other row sorts before it.
				return this[0].CompareTo(r[0]);
			}
			// Objects that are not rows compare as equal.
			return 0;
		}

	}
}
