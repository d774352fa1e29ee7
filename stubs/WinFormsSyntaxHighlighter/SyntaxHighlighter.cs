// Stand-in for the WinFormsSyntaxHighlighter library, which no registry here serves; written
// from its callers in src/util/SyntaxHighlighter.cs, with only the members they call.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace WinFormsSyntaxHighlighter
{
    /// <summary>
    /// Keeps regex patterns, each paired with a color and bold or italic flags, and on every
    /// TextChanged, unless disabled or already running, resets the box to its fore color and
    /// regular font, then styles each match of each pattern in added order, and restores the
    /// selection.
    /// </summary>
    public class PatternDefinition
    {
        public Regex Regex { get; private set; }

        public PatternDefinition(Regex regex)
        {
            Regex = regex;
        }

        public PatternDefinition(string regex) : this(new Regex(regex))
        {
        }
    }

    public class CaseInsensitivePatternDefinition : PatternDefinition
    {
        public CaseInsensitivePatternDefinition(IEnumerable<string> words)
            : base(new Regex(@"(?<!\w)(?:" + string.Join("|", words.Where(w => w != "").Select(Regex.Escape)) + @")(?!\w)", RegexOptions.IgnoreCase))
        {
        }
    }

    public class SyntaxStyle
    {
        public Color Color { get; private set; }
        public bool Bold { get; private set; }
        public bool Italic { get; private set; }

        public SyntaxStyle(Color color, bool bold, bool italic)
        {
            Color = color;
            Bold = bold;
            Italic = italic;
        }
    }

    public class SyntaxHighlighter
    {
        private readonly RichTextBox rtb;
        private readonly List<KeyValuePair<PatternDefinition, SyntaxStyle>> patterns = new List<KeyValuePair<PatternDefinition, SyntaxStyle>>();
        private bool highlighting;

        public bool DisableHighlighting { get; set; }

        public SyntaxHighlighter(RichTextBox rtb)
        {
            this.rtb = rtb;
            rtb.TextChanged += (sender, e) => ReHighlight();
        }

        public void AddPattern(PatternDefinition pattern, SyntaxStyle style)
        {
            patterns.Add(new KeyValuePair<PatternDefinition, SyntaxStyle>(pattern, style));
        }

        public void ClearPatternStyles()
        {
            patterns.Clear();
        }

        public void ReHighlight()
        {
            if (DisableHighlighting || highlighting) return;
            highlighting = true;
            int start = rtb.SelectionStart, length = rtb.SelectionLength;
            string text = rtb.Text;
            rtb.SelectAll();
            rtb.SelectionColor = rtb.ForeColor;
            rtb.SelectionFont = new Font(rtb.Font, FontStyle.Regular);
            foreach (var pattern in patterns)
            {
                var font = new Font(rtb.Font, (pattern.Value.Bold ? FontStyle.Bold : FontStyle.Regular) | (pattern.Value.Italic ? FontStyle.Italic : FontStyle.Regular));
                foreach (Match match in pattern.Key.Regex.Matches(text))
                {
                    rtb.Select(match.Index, match.Length);
                    rtb.SelectionColor = pattern.Value.Color;
                    rtb.SelectionFont = font;
                }
            }
            rtb.Select(start, length);
            highlighting = false;
        }
    }
}
