/*
 * Column type with a private number and name, and an empty constructor.
 */
using System;

namespace QuariDor.Delimited
{
	public class Column
	{
		private int _ColumnNo;
		private String _ColumnName;

		public Column()
		{
		}
	}
}
