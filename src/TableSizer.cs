/*
 * Sizes a square grid that can hold a given number of items.
 */
using System;

 namespace Evvirix.Web.TagCloud
{
	public class TableSizer
	{
		private int _rows;
		private int _columns;

		public TableSizer(int size)
		{
			if(Math.Sqrt(size) == Math.Truncate(Math.Sqrt(size)))
				_columns = _rows = Convert.ToInt32(Math.Sqrt(size));
			else
			{
				// When size is not a perfect square, step up to the next one: size 5 reaches 9,
				// giving 3 by 3.
				int i = size + 1;

				while(Math.Sqrt(i) != Math.Truncate(Math.Sqrt(i)))
					i++;
				
				_columns = _rows = Convert.ToInt32(Math.Sqrt(i));
			}
		}

		public int Rows
		{
			get { return _rows; }
		}

		public int Columns
		{
			get { return _columns; }
		}
	}
}
