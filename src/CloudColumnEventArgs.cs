//The column created event arguments.
using System;

namespace Evvirix.Web.TagCloud
{
	/// <summary>
	/// Carries one cloud cell to ColumnCreated handlers: the word, its zero-based row and column,
	/// and the Weight passed as Count.
	/// </summary>
	public class CloudColumnEventArgs : EventArgs
	{
		public readonly string Word;
        public readonly int Row;
        public readonly int Column;
		public readonly int Count;

		public CloudColumnEventArgs(string word, int row, int column, int count)
		{
			this.Word = word;
			Row = row;
			Column = column;
			Count = count;
		}
	}
}
