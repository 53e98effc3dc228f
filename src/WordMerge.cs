/*
 * Folds simple inflected forms into their base word by adding their counts together. Merge reads
 * the given map and builds MergedWords, which stays null until Merge has run. Variant spellings
 * are built by upper-casing the base and appending S, or by doubling the last letter and appending
 * ED or ING.
 */
using System;
using System.Collections.Generic;

namespace Evvirix.Web.TagCloud
{
	public class WordMerge
	{
		
		private Dictionary<string, int>			_wordMap;
		private Dictionary<string, int>			_mergedWords;


		public WordMerge(Dictionary<string, int> wordMap)
		{
			_wordMap = wordMap;
		}

		public Dictionary<string,int> Words 
		{
			get { return _wordMap; }
		}

		/// <summary>
		/// Utility functions for generating words from the base word
		/// for example Stops, Stopped or Stopping from Stop.
		/// </summary>

		public string Plural(string word)
		{
			return word.ToUpper()+"S";
		}

		public string PastTense(string word)
		{
			// Doubles the final letter: STOP gives STOPPED.
			return word.ToUpper() + word.ToUpper()[word.Length-1] + "ED";
		}

		public string Ing(string word)
		{
			return word.ToUpper() + word.ToUpper()[word.Length-1] + "ING";
		}

		#region Mergable Functions
		public bool PluralWordExistsInMap(string word)
		{
			return Words.ContainsKey(Plural(word));
		}

		public bool IngWordExistsInMap(string word)
		{
			return Words.ContainsKey(Ing(word));
		}

		public bool PastTenseExistsInMap(string word)
		{
			return Words.ContainsKey(PastTense(word));
		}
		#endregion

		public Dictionary<string, int> MergedWords
		{
			get { return _mergedWords; }
		}

		//Check to see if this word is mergable
		private bool IsMergableWord(string word)
		{
			if (word.Length < 2)
				return false;

			return (PluralWordExistsInMap(word) || PastTenseExistsInMap(word) || IngWordExistsInMap(word));
		}

		public string GetMergeWord(string word)
		{
			if (PluralWordExistsInMap(word))
				return Plural(word);

			if (PastTenseExistsInMap(word))
				return PastTense(word);

			if (IngWordExistsInMap(word))
				return Ing(word);

			// Not reached from Merge, which calls this only after IsMergableWord has confirmed
			// that a variant exists.
			throw new ApplicationException("Unknown word type : " + word);
		}

		//Merge
		public void Merge()
		{
			_mergedWords = new Dictionary<string,int>();
			List<string> excludes = new List<string>();

			//Peform the merge.
			foreach (string s in Words.Keys)
			{
				string tmp;
				if (IsMergableWord(s))
				{
					tmp = GetMergeWord(s);
					// For example, STOP:2, STOPS:1 and STOPPED:3 become STOP:6, and both variants
					// are queued for removal.
					_mergedWords[s] = Words[s];

					if (PluralWordExistsInMap(s))
					{
						tmp = Plural(s);
						_mergedWords[s] = _mergedWords[s] + Words[tmp];
						excludes.Add(tmp);
					}

					if (PastTenseExistsInMap(s))
					{
						tmp = PastTense(s);
						_mergedWords[s] = _mergedWords[s] + Words[tmp];
						excludes.Add(tmp);
					}

					if (IngWordExistsInMap(s))
					{
						tmp = Ing(s);
						_mergedWords[s] = _mergedWords[s] + Words[tmp];
						excludes.Add(tmp);
					}

				}//if is mergable
				else if(!excludes.Contains(s))
				{
					// Words already claimed as a variant are skipped here. Variants seen before
					// their base are removed by the final loop instead, so key order does not
					// change the result.
					_mergedWords[s] = Words[s];
				}
			}

			//Remove the unneccesary words
			foreach (string x in excludes)
				if (_mergedWords.ContainsKey(x))
				  _mergedWords.Remove(x);
		}
	}
}
