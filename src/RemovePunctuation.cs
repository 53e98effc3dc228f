using System;
using System.Text;

namespace Evvirix.Web.TagCloud
{
	/// <summary>
	/// Cleans a text for splitting on single spaces: any run of white space becomes one space
	/// between words, and every other character that is not a letter is dropped without a gap,
	/// e.g. "font-size: 10pt;" gives "fontsize pt".
	/// </summary>
	public class RemovePunctuation
	{
		private string _text;

		public RemovePunctuation(string text)
		{
			StringBuilder sb = new StringBuilder();
			bool space = false;

			foreach (char c in text)
			{
				if (char.IsWhiteSpace(c))
					space = true;
				else if (char.IsLetter(c))
				{
					//Only one space between words, none at the start.
					if (space && sb.Length > 0)
						sb.Append(' ');

					sb.Append(c);
					space = false;
				}
			}

			_text = sb.ToString();
		}

		public override string ToString()
		{
			return _text;
		}
	}
}
