/*
 * Drives TagCloudControl through a whole page request and checks the HTML it writes. Render hosts
 * the control in a Page and captures the response in a StringWriter, and Count counts regex
 * matches in that output. The first test checks the legend, the grid and each word's markup. The
 * second checks that long texts are cut and that the filter options reach the cloud.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Xunit;

namespace Evvirix.Web.TagCloud.Tests
{
	public class TagCloudControlTests
	{
		//Runs the control inside a page as the host does and returns what the browser gets.
		private static string Render(TagCloudControl control)
		{
			Page page = new Page();
			page.Controls.Add(control);
			StringWriter writer = new StringWriter();
			// The empty query string and the StringWriter-backed response mean the page's whole
			// output lands in writer.
			HttpContext context = new HttpContext(new HttpRequest("Default.aspx", "http://127.0.0.1/Default.aspx", ""),
				new HttpResponse(writer));
			((IHttpHandler)page).ProcessRequest(context);
			return writer.ToString();
		}

		private static int Count(string html, string pattern)
		{
			// The pattern is a regex, so characters such as "?" and "[" must be escaped, as the
			// asserts below do.
			return Regex.Matches(html, pattern).Count;
		}

		[Fact]
		public void RendersTheCloudInAPage()
		{
			TagCloudControl control = new TagCloudControl();
			// Seven words merge into CLOUD 3, TAG 3 and RAIN 1, while "The" is dropped, so the
			// cloud has three cells in two rows.
			control.Text = "Tags tags, tag! The cloud clouds cloud; rain.";
			control.Legend = "http://127.0.0.1/tags";
			control.Url = "/find?word={0}";
			control.BaseSize = 10;
			control.SizeStep = 4;

			string html = Render(control);

			Assert.Contains("<FIELDSET><LEGEND><A href=\"http://127.0.0.1/tags\">http://127.0.0.1/tags</A></LEGEND>", html);
			Assert.Equal(2, Count(html, "<tr>"));
			Assert.Equal(3, Count(html, "<td>"));
			// The title and URL use the upper-case value, but the cell shows it capitalised. With
			// BaseSize 10 and SizeStep 4, count 3 gets 16pt and count 1 gets 12pt.
			Assert.Matches("title=\"\\[CLOUD\\] : 3\" style=\"color:CadetBlue;font-size:16pt;\"><DIV onclick=\"javascript:self.location='/find\\?word=CLOUD'\">Cloud</DIV>", html);
			Assert.Matches("title=\"\\[RAIN\\] : 1\" style=\"color:Brown;font-size:12pt;\"><DIV onclick=\"javascript:self.location='/find\\?word=RAIN'\">Rain</DIV>", html);
			Assert.Matches("title=\"\\[TAG\\] : 3\" style=\"color:CadetBlue;font-size:16pt;\">", html);
			// The timing varies between runs, so any digits are accepted.
			Assert.Matches("\\(Load Time \\d+ms\\)</FIELDSET>", html);
		}

		[Fact]
		public void CutsLongTextsAndPassesItsOptionsToTheCloud()
		{
			TagCloudControl control = new TagCloudControl();
			control.Text = "Pneumonoultramicroscopicsilicovolcanoconiosis";
			control.Legend = new string('L', 46);
			control.ShowLoadTime = false;

			string html = Render(control);

			// The 46-character legend is cut to 45 plus "..." in the link text, while the href
			// keeps all of it.
			Assert.Contains(">" + new string('L', 45) + "...</A>", html);
			Assert.Contains("href=\"" + new string('L', 46) + "\"", html);
			// The 45-letter word is shown as its first 25 letters plus "...".
			Assert.Contains(">Pneumonoultramicroscopics...</span>", html);
			Assert.DoesNotContain("Load Time", html);

			control = new TagCloudControl();
			control.Text = "alpha alpha beta beta beta gamma delta delta delta delta epsilon epsilon epsilon epsilon";
			control.Legend = new string('L', 45);
			control.ExcludeWords = new string[] { "DELTA" };
			control.RemoveSingleOccurenceWords = true;
			// DELTA is excluded and the single GAMMA is dropped, leaving ALPHA 2, BETA 3 and
			// EPSILON 4. The limit keeps the two highest counts.
			control.LimitResults = 2;

			html = Render(control);

			Assert.Contains(">" + new string('L', 45) + "</A>", html);
			Assert.Equal(2, Count(html, "<td>"));
			Assert.Contains("[BETA] : 3", html);
			Assert.Contains("[EPSILON] : 4", html);
		}
	}
}
