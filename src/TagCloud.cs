/*
 * Turns free text into weighted tag-cloud entries and walks them as a square grid through events.
 * The constructor splits the text on spaces and counts the words by upper-case key into _wordMap.
 * GetWords then merges inflected forms, applies LimitResults and sorts the result. RenderCloud
 * raises RowCreated before each row and ColumnCreated for each cell, so handlers must be attached
 * before it runs.
 */
using System;
using System.Collections.Generic;


namespace Evvirix.Web.TagCloud
{
	public delegate void ColumnEventDelegate (CloudColumnEventArgs args);
	public delegate void RowEventDelegate (EventArgs args);

	public class TagCloud
	{
		private RowEventDelegate			_rowCreated;

		private ColumnEventDelegate			_columnCreated;

    private int _limitResults = -1;

    //Words and their occurences.
    private Dictionary<string, int>	_wordMap = new Dictionary<string, int>();
    private bool _removeSingleOccurenceWords = false;
    private string[]                   _excludeWords = null;

		private string						_text;
		private string[]					_words = null;
		
		public TagCloud(string text)
			: this(text, null)
        { }

    public TagCloud(string text, string[] ExcludeWords)
    {
			//Set up the exluded words collection.
			this.ExcludeWords = ExcludeWords;

      //Remove the carriage returns etc.
      string s = ((text == null) ? "" : text);
      // The string form of this object becomes Text, which is what gets split into words.
      RemovePunctuation cp = new RemovePunctuation(s);

      //Ok extract the text.
      Text = cp.ToString();
      // Runs after ExcludeWords is assigned, since counting reads that list.
      createWordMap();
    }

		public event RowEventDelegate RowCreated
		{
			add
			{
				_rowCreated += value;
			}
			remove
			{
				_rowCreated -= value;
			}
		}

		public event ColumnEventDelegate ColumnCreated
		{
			add
			{
				_columnCreated += value;
			}
			remove
			{
				_columnCreated -= value;
			}
		}

		#region Public Members
		private void createWordMap()
		{
			// Tokens are split once and cached, so rebuilds reuse them and Words keeps every raw
			// token.
			if (_words == null)
				_words = Text.Split(' ');

			WordExcluder we = new WordExcluder();
			we.ExcludedWords = ExcludeWords;

			_wordMap.Clear();

			Dictionary<string,int> allwords = new Dictionary<string,int>();

			//Count the occurence of each word.
			foreach (string word in _words)
			{
				//If it is necessary to exclude this word then do so.
				if (we.ExcludeWord(word))
					continue;

				// Tokens shorter than two characters after trimming are ignored; counts are keyed
				// in upper case, so "Cat cat dog" gives CAT:2 and DOG:1.
				if (word.Trim().Length >= 2)
				{
					string upperWord = word.ToUpper();

					//Add an occurence.
					if (allwords.ContainsKey(upperWord))
						allwords[upperWord] = allwords[upperWord] + 1;
					else
						allwords[upperWord] = 1;
				}
			}

			foreach (string w in allwords.Keys)
			{
                if (RemoveSingleOccurenceWords && allwords[w] == 1)
                    continue;

				_wordMap[w] = allwords[w];
			}

		}

    #region Properties

		public int LimitResults
    {
      get { return _limitResults; }
      set { _limitResults = value;}
    }

    public bool RemoveSingleOccurenceWords
    {
      get { return _removeSingleOccurenceWords; }
			
			// Setting this rebuilds the word map at once; ExcludeWords does not, and LimitResults
			// is applied inside GetWords instead.
			set
      {
        _removeSingleOccurenceWords = value;
        createWordMap();
      }
    }

		public string[] ExcludeWords
		{
      get { return _excludeWords; }
      set { _excludeWords = value; }
		}

    public int MaximumOccurence
    {
      get
      {
        int m = -1;
        foreach (Word w in GetWords())
          if (w.Weight > m)
            m = w.Weight;
        return m;
      }
    }

    public List<int> UniqueSizes
    {
      get
      {
        List<int> uniqueSizes = new List<int>();
        foreach (Word w in GetWords())
          if (!uniqueSizes.Contains(w.Weight))
            uniqueSizes.Add(w.Weight);
        // Distinct weights in ascending order: weights 3, 1, 3 give [1, 3].
        uniqueSizes.Sort(new Comparison<int>(SortSizes));
        return uniqueSizes;
      }
    }

    //Basic int sort.
    private int SortSizes(int s1, int s2)
    {
      return s1.CompareTo(s2);
    }

    public string[] Words
    {
      get { return _words; }
    }

    public int WordCount
    {
      // Counts raw tokens, including excluded and short ones, unlike UniqueWordCount.
      get { return Words.Length; }
    }

    public int UniqueWordCount
    {
      get { return _wordMap.Keys.Count; }
    }

    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }

    public int Rows
    {
      get
      {
        // 10 words give 4 rows and 4 columns, the next square being 16.
        TableSizer ts = new TableSizer(GetWords().Length);
        return ts.Rows;
      }
    }

    public int Columns
    {
      get
      {
        TableSizer ts = new TableSizer(GetWords().Length);
        return ts.Columns;
      }
    }

    #endregion

    public bool ContainsWord(string word)
    {
        // Keys are stored in upper case, so the lookup ignores case.
        return _wordMap.ContainsKey(word.ToUpper());
    }

    public int OccurencesOf(string word)
    {
      if(ContainsWord(word))
          return _wordMap[word.ToUpper()];
      else
        return 0;
    }


    #region Word Sorting And Rendering
    public Word[] GetWords()
    {
      List<Word> words = new List<Word>();

			// Inflected forms are merged afresh on every call, so Rows, Columns and UniqueSizes
			// each repeat this work.
			WordMerge wmerge = new WordMerge(_wordMap);
			wmerge.Merge();
			Dictionary<string, int> mwords = wmerge.MergedWords;

			foreach (string s in mwords.Keys)
				words.Add(new Word(s, mwords[s]));


      // -1 means no limit; with limit 2 and weights A:5, B:1, C:3, A and C are kept. A limit above
      // the word count trims nothing.
      if (LimitResults != -1 && LimitResults <= words.Count)
      {
        words.Sort(new Comparison<Word>(CompareWordsByWeight));
        words = words.GetRange(0, LimitResults);
      }

      // Whatever the limit, the result is returned in ascending Value order.
      words.Sort(new Comparison<Word>(CompareWordsByValue));
      return words.ToArray();
    }

    //Sorting methods.
    private int CompareWordsByWeight(Word w1, Word w2)
    {
      return w1.Weight.CompareTo(w2.Weight) *-1;
    }

    //Sorting methods.
    private int CompareWordsByValue(Word w1, Word w2)
    {
      return w1.Value.CompareTo(w2.Value);
    }

    public void RenderCloud()
    {
      int current = 0;
      Word[] words = GetWords();

      for (int row = 0; row < Rows; row++)
      {
        // Each row's event fires before its cells, so handlers can add cells to the row just
        // created.
        if (_rowCreated != null)
          _rowCreated(new EventArgs());

        for (int column = 0; column < Columns; column++)
          if (_columnCreated != null)
          {
						int weight = words[current].Weight;
            _columnCreated(new CloudColumnEventArgs(words[current++].Value, row, column, weight));
            
						// Stops once the words run out: 5 words in a 3 by 3 grid fill row 0 and
						// two cells of row 1, and row 2 is never raised.
						if (current == words.Length)
              return;
					}
      }
    }
    #endregion
    #endregion
  }
}
