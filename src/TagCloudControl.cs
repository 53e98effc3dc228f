/*
 * Web control that renders a TagCloud as an HTML table inside a fieldset with a linked legend.
 * OnInit adds an empty Table, and CreateChildControls builds the cloud from Text and ExcludeWords
 * and maps each distinct weight to a font step. During RenderContents the cloud's RowCreated and
 * ColumnCreated events fill the table with coloured, sized labels. The base class then writes the
 * child controls out. Text, Legend, Url, LoadTime and RemoveSingleOccurenceWords are kept in
 * ViewState; the other settings are plain fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace Evvirix.Web.TagCloud
{
	[DefaultProperty("Text"),
		ToolboxData("<{0}:TagCloudControl runat=server></{0}:TagCloudControl>")]
	public class TagCloudControl : WebControl
	{
        private int _limitResults = -1;
        private string[] _excludeAdditionalWords = null;

		private Table				_table;
		private TagCloud			_tagCloud;
		private TableRow			_row;
        private int                 _sizeStep = 1;
        private Dictionary<int, int> _sizeMap = new Dictionary<int,int>();
        private bool                _showLoadTime = true;
        private Dictionary<int, Color>  _colourMap = new Dictionary<int,Color> ();
        private int                 _colourCounter = 0;

        private int                 _baseSize = 5;
        
        #region Properties

        [Category("Appearance"),
            DefaultValue("TagCloud by Sam Example"),
            Localizable(true),
            Bindable(true)]
        public string Text
        {
            get
            {
                string s = (string)ViewState["Text"];
                return ((s == null) ? String.Empty : s);
            }

            set { ViewState["Text"] = value; }
        }

      [Category("Appearance"),
          Bindable(true),
          Localizable(true)]
      public TimeSpan LoadTime
      {
        get
        {
          if (ViewState["LoadTime"] == null)
            return TimeSpan.Zero;

          return (TimeSpan) ViewState["LoadTime"];
        }

        set
        {
          ViewState["LoadTime"] = value;
        }
      }

      [Category("Appearance"), 
        DefaultValue(""),
        Localizable(true),
        Bindable(true)]
      public string Legend
      {
       get
       {
         // Stored under the ViewState key LegendUrl; the value is both the legend's link target
         // and, shortened, its visible text.
         string s = (string) ViewState["LegendUrl"];
         return ((s == null) ? string.Empty : s);
       }
        set
        {
          ViewState["LegendUrl"] = value;
        }
      }

      /// <summary>
      /// A composite format string in which {0} is replaced by each URL-encoded word to build that
      /// word's link; when empty, labels are plain text.
      /// </summary>
      [Category("Appearance"),
        DefaultValue(""),
        Localizable(true),
        Bindable(true)]
      public string Url
      {
       get
       {
         string s = (string) ViewState["Url"];
         return ((s == null) ? string.Empty : s);
       }
        set
        {
          ViewState["Url"] = value;
        }
      }

      /// <summary>
      /// This property limits the number of resultant words that is displayed 
      /// in the cloud. If there are 100 possible results but this property is set to 20
      /// then only the most frequently occuring 20 words will be displayed.
      /// </summary>
      public int LimitResults
      {
        get { return _limitResults; }
        set { _limitResults = value;}
      }

      [Category("Appearance"), 
        DefaultValue(""),
        Localizable(true),
        Bindable(true)]
      public bool RemoveSingleOccurenceWords
      {
        get
        {
          if (ViewState["RemoveSingleOccurenceWords"] == null)
            return false;
          else
          {
            return (bool) ViewState["RemoveSingleOccurenceWords"];
          }
        }
      
			set
        {
          ViewState["RemoveSingleOccurenceWords"] = value;

        }
      }

			public string[] ExcludeWords
			{
        get { return _excludeAdditionalWords; }
        set { _excludeAdditionalWords = value; }
			}

        /// <summary>
        /// Returns the table used to store the tags in the control.
        /// Use this property to embed the control on a page. 
        /// </summary>
        public Table TagCloudTable
        {
            get
            {
                // The table itself comes from OnInit; this call makes sure the cloud and size map
                // exist as well.
                EnsureChildControls();
                return _table;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit (e);
            _table = new Table();
            // Added here and filled with rows only later, by the cloud's render events.
            Controls.Add(_table);
        }

      /// <summary>
      /// The incremental step that is taken when generating the font size.
      /// </summary>
      public int SizeStep
      {
        get { return _sizeStep; }
        set { _sizeStep = value; }
      }
      
        protected override void CreateChildControls()
        {
			_tagCloud = new TagCloud(Text, ExcludeWords);
            _tagCloud.LimitResults = LimitResults;

            _tagCloud.RowCreated += new RowEventDelegate(tc_RowCreated);
            _tagCloud.ColumnCreated += new ColumnEventDelegate(tc_ColumnCreated);
            // Assigned after the cloud is built; this rebuilds its word map, so single occurrences
            // are gone before the sizes below are computed.
            _tagCloud.RemoveSingleOccurenceWords = RemoveSingleOccurenceWords;

            // Weights map to 2, 2+SizeStep and so on in ascending order: weights [1, 3, 7] with
            // SizeStep 1 give 2, 3 and 4.
            int s = 2;
            foreach (int size in _tagCloud.UniqueSizes)
            {
                _sizeMap[size] = s;
                s += SizeStep;
            }
            
            base.CreateChildControls();
        }

      /// <summary>
      /// Display the cloud load time if available.
      /// </summary>
      public bool ShowLoadTime
      {
        get { return _showLoadTime; }
        set { _showLoadTime = value; }
      }

      #endregion

        //Over ride the basic rendering add in a generic tagloud header and some
      //load time stats.
        protected override void RenderContents(HtmlTextWriter output)
        {
            EnsureChildControls();

            output.Write("<FIELDSET>");

            // The href carries the full Legend, while the link text is cut to 45 characters plus
            // an ellipsis.
            output.Write(string.Format("<LEGEND><A href=\"{0}\">{1}</A></LEGEND>", HttpUtility.HtmlAttributeEncode(Legend), HttpUtility.HtmlEncode(LimitUrlSize())));

            // Fills the table through the event handlers, so it must come before
            // base.RenderContents, which writes that table.
            _tagCloud.RenderCloud();

            base.RenderContents(output);

            if(ShowLoadTime)
              output.Write(string.Format("(Load Time {0}ms)", (long)LoadTime.TotalMilliseconds));
            output.Write("</FIELDSET>");
        }

        private string LimitUrlSize()
        {
            if (Legend.Length <= 45)
                return Legend;
            else
            {
                return Legend.Substring(0, 45) + "...";
            }
        }
        
        #region Event Handlers
        /// <summary>
        /// Event Handlers to do the renderings.
        /// </summary>

        void tc_RowCreated(EventArgs args)
        {
            _row = new TableRow();
            // Later cells go into this row until the next RowCreated event replaces it.
            _table.Rows.Add(_row);
        }

        void tc_ColumnCreated(CloudColumnEventArgs args)
        {
            TableCell c = new TableCell();
            
            Label l = CreateLabel(args);

            // Colour depends only on the count, so words with equal counts share a colour.
            l.ForeColor = getColourFromMap(args.Count);
            c.Controls.Add(l);
            _row.Cells.Add(c);
        }

        private Color getColourFromMap(int count)
        {
            // A count's colour is fixed the first time it is seen, so colours follow first
            // appearance in the alphabetical render order.
            if (_colourMap.ContainsKey(count) == false)
            {
                _colourMap[count] = getNewColour();
            }

            return _colourMap[count];
        }

        private Color getNewColour()
        {
            // Eleven distinct colours are handed out in this order; every new count after that
            // gets RosyBrown.
            switch (_colourCounter++)
            {
                case 0: return Color.CadetBlue;
                case 1: return Color.Brown;
                case 2: return Color.Silver;
                case 3: return Color.Fuchsia;
                case 4: return Color.Gold;
                case 5: return Color.Red;
                case 6: return Color.Black;
                case 7: return Color.MediumTurquoise;
                case 8: return Color.Orange;
                case 9: return Color.Peru;
                case 10: return Color.Purple;
                
                default:
                    return Color.RosyBrown;

            }

        }

      public int BaseSize
      {
        get { return _baseSize; }
        set { _baseSize = value; }
      }

      private Label CreateLabel(CloudColumnEventArgs args)
        {
            Label l = new Label();
          // The tooltip shows the word as stored in upper case, for example [CAT] : 2.
          l.ToolTip = "[" + args.Word + "] : " + args.Count;

          if (Url != string.Empty)
          {
            // Apostrophes are escaped too, because the URL sits inside a single-quoted JavaScript
            // string in the onclick attribute.
            string url = string.Format(Url, HttpUtility.UrlEncode(args.Word).Replace("'", "%27"));
            l.Text = String.Format("<DIV onclick=\"javascript:self.location='{0}'\">{1}</DIV>", 
              HttpUtility.HtmlAttributeEncode(url), 
              HttpUtility.HtmlEncode(getWordForLabel(args.Word)));
          }
          else
          {
            l.Text = HttpUtility.HtmlEncode(getWordForLabel(args.Word));
          }

            try
            {
                 // BaseSize plus the mapped step: with BaseSize 5, weight 7 from the example above
                 // gets 9. A count missing from _sizeMap makes the lookup throw, and the label
                 // then shows the exception message.
                 l.Font.Size = BaseSize+ _sizeMap[args.Count];
            }
            catch (Exception ex)
            {
                l.Text = ex.Message;
            }

            return l;
        }

  /// <summary>
  /// Title-cases words of two or more characters, so CAT becomes Cat, and cuts anything over 25
  /// characters to 25 plus an ellipsis, so labels have at most 28 characters.
  /// </summary>
  private string getWordForLabel(string RawWord)
  {
    string s = RawWord;

    //Set the annonymous casing by default.
    if (RawWord.Length > 1)
      s = RawWord.Substring(0, 1).ToUpper() + RawWord.Substring(1).ToLower();

    //Dont allow large words.
    if (s.Length > 25)
      return s.Substring(0, 25)+ "...";
    else
      return s;
  }
        
        #endregion
	}
}
