/*
 * Decides whether a token is a stop word to leave out of the cloud, checking a built-in upper-case
 * list first and then an optional caller list.
 */
using System;

namespace Evvirix.Web.TagCloud
{
	
	public class WordExcluder
	{
    //Array of words to exclude.
	  private static string[] words = new string[]{" ", "A", "AND", "AT", "BE", "IS", "IN", "IF", "HOW", "THE", 
									"WHICH", "OF", "THOSE", "THEY", "THAN", "SAID", "AFTER", "ALIGNLEFT", "WIDTH", 
									"INTO", "ON", "AS", "NBSP", "CAN", "DO", "TO", "BY", "FOR", "I", "IT", "THAT", 
									"THEY", "WAS", "WITH", "ARE", "WHY", "HAD", "WILL", "WITH", "THIS", "WE", 
									"JUST", "ME", "BUT", "GET", "ITS", "UP", "MY", "UP", "HAVE", "SOME", "SO", 
									"THERE", "HE", "SHE", "FROM", "AN", "QUOT", "FROM", "HAS", "OR", "OUR", "THEIR", 
									"WHO", "WERE", "NOT", "HIS", "WHAT", "YOU", "YOUR", "ABOUT","ALL","ALSO", "MORE",
									"EACH", "MOST", "SEE", "BEEN", "USED", "WHEN", "COULD", "WOULD", "SHOULD", 
									"SHALL", "HER", "HIM", "HIS", "DOCUMENTWRITE", "PT", "DOCUMENTIMAGES", "TAKE", 
									"WHILE", "FONTFAMILY", "FONTSIZE", "FONTWEIGHT"};

    //The words which are excluded
		public string[] ExcludedWords = null;

		/// <summary>
		/// The token is upper-cased and trimmed before lookup, so caller entries in ExcludedWords
		/// match only when written in upper case; a null caller list is skipped.
		/// </summary>
		public bool ExcludeWord(string word)
		{
      //First check the defaults.
      bool b = Array.IndexOf(words, word.ToUpper().Trim()) > -1;

			if(!b && ExcludedWords != null)
				b = Array.IndexOf(ExcludedWords, word.ToUpper().Trim()) > -1;
      return b;
    }

    /// <summary>
    /// The inverse of ExcludeWord, with the same case and trimming rules.
    /// </summary>
    public bool IncludeWord(string word)
    {
      return !ExcludeWord(word);
    }
	}
}
