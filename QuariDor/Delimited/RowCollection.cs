using System.Collections;
using System;

namespace QuariDor.Delimited
{
	/// <summary>
	/// CsvRows are a collection that can hold a "HeaderRow" that is found in the
	///		CsvTable.HeaderRow property.
	/// The rest of the Rows are accessible through indexers on the base class
	/// </summary>
	public class RowCollection : CollectionBase
	{
		/// <summary>
		/// The header is kept apart from the list, so Count and the indexer cover data rows only.
		/// </summary>
		private Row _HeaderRow;

		public Row HeaderRow
		{
			get
			{
				return _HeaderRow;
			}
			set
			{
				if (value.HasDuplicateCellValues)
				{
					string firstDupHeaderValue = value.FirstDuplicateCellValue;
					throw new ArgumentException("Header row cannot have duplicate column names. Duplicate: '" + firstDupHeaderValue + "'.");

				}
				_HeaderRow = value;
			}
		}
		/// <summary>
		/// Adding a row already in this collection does nothing. Adding one still held by another
		/// collection throws, and an added row records this collection as its owner.
		/// </summary>
		public void Add(Row row)
		{
			if (List.Contains(row))
			{
				return;
			}
			if (row.RowCollection != null && row.RowCollection != this && row.RowCollection.Contains(row))
			{
				throw new ArgumentException("Row cannot be added because it is already part of another RowCollection.");
			}
			row.RowCollection = this;
			List.Add(row);
		}
		public void AddRange(Row[] rows)
		{
			foreach (Row r in rows)
			{
				Add(r);
			}
		}
		public bool Contains(Row row)
		{
			return List.Contains(row);
		}
		public Row this[int index]
		{
			get
			{
				return (Row)List[index];
			}
			set
			{
				if (value.RowCollection != null && value.RowCollection != this && value.RowCollection.Contains(value))
				{
					throw new ArgumentException("Row cannot be set because it is already part of another RowCollection.");
				}
				value.RowCollection = this;
				List[index] = value;
			}
		}
	
	}
}
