/*
 * Typed CollectionBase list of Column objects that keeps the Table passed at construction; Add and
 * the indexer cast through the base List.
 */
using System.Collections;

namespace QuariDor.Delimited
{
	public class ColumnCollection : CollectionBase
	{
		Table _Table;

		public ColumnCollection(Table table)
		{
			_Table = table;
		}

		public void Add(Column column)
		{
			List.Add(column);
		}

		public Column this[int index]
		{
			get { return (Column)List[index]; }
			set
			{
				List[index] = value;
			}
		}
	
	}
}
