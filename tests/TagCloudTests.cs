/*
 * Tests TagCloud on its own: how it cleans and counts a text, what GetWords returns, the grid that
 * RenderCloud reports through its events, and WordMerge's folding of word forms. Values flattens
 * each word to "VALUE weight" so that whole results compare as arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Evvirix.Web.TagCloud.Tests
{
	public class TagCloudTests
	{
		private static string[] Values(Word[] words)
		{
			return words.Select(w => w.Value + " " + w.Weight).ToArray();
		}

		[Fact]
		public void CountsTheWordsOfAText()
		{
			TagCloud cloud = new TagCloud("The tag, Tag\r\n\tTAG! x It's font-size: 10pt;  Clouds\nword GREEN green",
				new string[] { "GREEN" });

			// Cleaning keeps case, but all twelve words count, while only TAG, CLOUDS and WORD are
			// kept. Lookups ignore case, and the upper-case exclusion removes "green" too.
			Assert.Equal("The tag Tag TAG x Its fontsize pt Clouds word GREEN green", cloud.Text);
			Assert.Equal(12, cloud.WordCount);
			Assert.Equal(3, cloud.UniqueWordCount);
			Assert.True(cloud.ContainsWord("tag"));
			Assert.Equal(3, cloud.OccurencesOf("Tag"));
			Assert.Equal(1, cloud.OccurencesOf("clouds"));
			foreach (string dropped in new string[] { "the", "x", "its", "fontsize", "pt", "green" })
				Assert.Equal(0, cloud.OccurencesOf(dropped));
		}

		[Fact]
		public void ListsTheMergedWordsOfTheCloud()
		{
			const string text = "stop stops stops stopping go go run walk walked";
			TagCloud cloud = new TagCloud(text);

			// STOP sums stop 1, stops 2 and stopping 1. WALKED stays apart from WALK. UniqueSizes
			// lists the distinct counts in ascending order.
			Assert.Equal(new[] { "GO 2", "RUN 1", "STOP 4", "WALK 1", "WALKED 1" }, Values(cloud.GetWords()));
			Assert.Equal(4, cloud.MaximumOccurence);
			Assert.Equal(new List<int> { 1, 2, 4 }, cloud.UniqueSizes);

			cloud.LimitResults = 2;
			// The limit keeps the highest counts, and the result is still ordered by value.
			Assert.Equal(new[] { "GO 2", "STOP 4" }, Values(cloud.GetWords()));

			cloud = new TagCloud(text);
			cloud.RemoveSingleOccurenceWords = true;
			// Single words are removed before merging, so STOPS keeps its own count of 2.
			Assert.Equal(new[] { "GO 2", "STOPS 2" }, Values(cloud.GetWords()));
		}

		[Fact]
		public void LaysTheWordsOutInASquareGrid()
		{
			TagCloud cloud = new TagCloud("bird cat cat dog eel fox");
			List<string> events = new List<string>();
			cloud.RowCreated += delegate(EventArgs e) { events.Add("row"); };
			cloud.ColumnCreated += delegate(CloudColumnEventArgs e)
			{
				events.Add(e.Row + "," + e.Column + " " + e.Word + " " + e.Count);
			};

			cloud.RenderCloud();

			Assert.Equal(3, cloud.Rows);
			Assert.Equal(3, cloud.Columns);
			// Five words need a 3-by-3 grid. RowCreated comes before each row's cells, and empty
			// cells raise nothing.
			Assert.Equal(new[] { "row", "0,0 BIRD 1", "0,1 CAT 2", "0,2 DOG 1", "row", "1,0 EEL 1", "1,1 FOX 1" },
				events.ToArray());
		}

		[Fact]
		public void ATextWithNoWordsGivesAnEmptyCloud()
		{
			// Both a null text and a text with no kept words give an empty cloud, and
			// MaximumOccurence -1 marks it.
			foreach (string text in new string[] { null, " -- 42 the x " })
			{
				TagCloud cloud = new TagCloud(text);
				int raised = 0;
				cloud.RowCreated += delegate(EventArgs e) { raised++; };
				cloud.ColumnCreated += delegate(CloudColumnEventArgs e) { raised++; };

				cloud.RenderCloud();

				Assert.Equal(0, raised);
				Assert.Equal(0, cloud.Rows);
				Assert.Equal(-1, cloud.MaximumOccurence);
				Assert.Empty(cloud.UniqueSizes);
			}
		}

		[Fact]
		public void ALimitLargerThanTheWordCountKeepsEveryWord()
		{
			TagCloud cloud = new TagCloud("green green blue red");
			cloud.LimitResults = 4;

			Assert.Equal(new[] { "BLUE 1", "GREEN 2", "RED 1" }, Values(cloud.GetWords()));
		}

		[Fact]
		public void WordMergeFoldsPluralPastTenseAndIngForms()
		{
			WordMerge merge = new WordMerge(new Dictionary<string, int>
			{
				{ "STOPS", 2 }, { "STOP", 1 }, { "STOPPED", 3 }, { "STOPPING", 4 }, { "WALK", 1 }, { "WALKED", 1 }
			});

			merge.Merge();

			Assert.Equal(3, merge.MergedWords.Count);
			// STOPS, STOPPED and STOPPING fold into STOP: 2 + 1 + 3 + 4 = 10.
			Assert.Equal(10, merge.MergedWords["STOP"]);
			Assert.Equal(1, merge.MergedWords["WALK"]);
			Assert.Equal(1, merge.MergedWords["WALKED"]);
		}
	}
}
