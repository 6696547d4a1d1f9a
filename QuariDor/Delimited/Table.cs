/*
 * Table holding one RowCollection; HeaderRow forwards to that collection, so its duplicate-name
 * check applies here too.
 */
namespace QuariDor.Delimited
{
	public class Table
	{
		private RowCollection _Rows;

		public Row HeaderRow
		{
			get
			{
				return _Rows.HeaderRow;
			}
			set
			{
				_Rows.HeaderRow = value;
			}
		}

		public RowCollection Rows
		{
			get
			{
				return _Rows;
			}
		}
		public Table()
		{
			_Rows = new RowCollection();
		}
	}
}
