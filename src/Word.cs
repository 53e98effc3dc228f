//A word of the cloud.
using System;

namespace Evvirix.Web.TagCloud
{
	/// <summary>
	/// Carries one word of the cloud in upper case and its merged count.
	/// </summary>
	public class Word
	{
		public readonly string Value;
		public readonly int Weight;

		public Word(string value, int weight)
		{
			Value = value;
			Weight = weight;
		}
	}
}
