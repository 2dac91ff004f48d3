/*
 * xUnit tests that host the control on a shown form and check what it lists, how it resizes and
 * recolors, and which row it picks. Typing is simulated by setting the inner text box's Text, and
 * clicks, keys and the mouse wheel are simulated by invoking Control's protected On* methods
 * through reflection. These fire the handlers the control has wired. xUnit creates a new instance
 * for each test, so each test gets a fresh form and table from the constructor, and Dispose closes
 * the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoCompleteTextBox.Tests
{
    /// <summary>
    /// Hosts the control on a shown form, as a host program does, and drives it through the
    /// events that InitializeComponent wires.
    /// </summary>
    public class AutoCompleteTextBoxTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly AutoCompleteTextBox box = new AutoCompleteTextBox();

        /// <summary>
        /// Width 200 is the host width that the clearing test expects to get back. The form is
        /// shown because Visible and Focused only report true for controls on a visible form.
        /// </summary>
        public AutoCompleteTextBoxTests()
        {
            box.Width = 200;
            form.Controls.Add(box);
            // Banana gets the code AP7, so "ap" matches it only through the code column.
            box.contentTable = Table("apple", "banana|AP7", "grape", "kiwi", "pineapple");
            box.searchCondition = "name,code";
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Rows of name, id (1, 2, ...) and code; "name|code" gives a row its code.
        /// </summary>
        private static DataTable Table(params string[] rows)
        {
            DataTable table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("id");
            table.Columns.Add("code");
            for (int i = 0; i < rows.Length; i++)
            {
                string[] parts = rows[i].Split('|');
                // Ids are 1-based row positions; in the constructor's table, "grape" is id 3. Rows
                // with no "|" get an empty code.
                table.Rows.Add(parts[0], (i + 1).ToString(), parts.Length > 1 ? parts[1] : "");
            }
            return table;
        }

        /// <summary>
        /// Invoking the virtual On* method raises the matching event as user input would, including
        /// any overrides.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { e });
        }

        private string[] Listed()
        {
            return box.listContent.Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        [Fact]
        public void TypingListsRowsMatchingAnySearchColumn()
        {
            box.txtContent.Text = "ap";

            // Matches keep table order. Kiwi is the only row left out.
            Assert.Equal(new[] { "apple", "banana", "grape", "pineapple" }, Listed());
            Assert.Equal("ap", box.searchValue);
            Assert.True(box.listContent.Visible);
            // While the list is shown, the control widens from the host's 200 to 320.
            Assert.Equal(320, box.Width);
            Assert.Equal(Color.FromArgb(192, 192, 255), box.txtContent.BackColor);
            // The expected height is the text box plus five item heights when four rows are
            // listed.
            Assert.Equal(box.txtContent.Height + 5 * box.listContent.ItemHeight, box.Height);

            // A condition the table cannot filter lists nothing, not the last results.
            box.searchCondition = "nosuch";
            box.txtContent.Text = "app";
            Assert.Empty(box.listContent.Items);
        }

        [Fact]
        public void LikeWildcardsAndQuotesMatchLiterally()
        {
            // Each typed character must list exactly its own row. None may act as a wildcard or
            // bracket in the filter, and the quote must not end the pattern.
            box.contentTable = Table("50% off", "a*b", "[x]", "it's", "plain");

            string[,] typedAndMatch = { { "%", "50% off" }, { "*", "a*b" }, { "[", "[x]" }, { "]", "[x]" }, { "'", "it's" } };
            for (int i = 0; i < typedAndMatch.GetLength(0); i++)
            {
                box.txtContent.Text = typedAndMatch[i, 0];
                Assert.Equal(new[] { typedAndMatch[i, 1] }, Listed());
            }
        }

        [Fact]
        public void MoreThan500MatchesListsOnly500AndCapsHeight()
        {
            // Makes 600 rows, item0 to item599, which all match "item".
            box.contentTable = Table(Enumerable.Range(0, 600).Select(n => "item" + n).ToArray());

            box.txtContent.Text = "item";

            Assert.Equal(500, box.listContent.Items.Count);
            // At 500 listed rows, the height stops at thirty item heights.
            Assert.Equal(box.txtContent.Height + 30 * box.listContent.ItemHeight, box.Height);
        }

        [Fact]
        public void ClearingTheTextHidesTheListAndRestoresTheHostWidth()
        {
            box.txtContent.Text = "ap";
            box.txtContent.Text = "";

            Assert.False(box.listContent.Visible);
            Assert.Equal(200, box.Width);
            Assert.Equal(box.txtContent.Height, box.Height);
            Assert.Equal(SystemColors.Window, box.txtContent.BackColor);
        }

        [Fact]
        public void TableWithoutColumnsOrAnEmptyConditionListsNothing()
        {
            // A table with no columns gives the search nothing to match.
            box.contentTable = new DataTable();

            box.txtContent.Text = "ap";

            Assert.Empty(box.listContent.Items);
            Assert.False(box.listContent.Visible);

            box.contentTable = Table("apple");
            box.searchCondition = "";
            box.txtContent.Text = "app";
            Assert.Empty(box.listContent.Items);
        }

        [Fact]
        public void ClickingARowPicksItAndTypingSearchesAgain()
        {
            box.txtContent.Text = "ap";
            // Index 2 of apple, banana, grape and pineapple is grape, whose id is 3.
            box.listContent.SelectedIndex = 2;
            Raise(box.listContent, "OnClick", EventArgs.Empty);

            // The picked name is written with a trailing space, and the caret moves to the end.
            Assert.Equal("grape ", box.txtContent.Text);
            Assert.Equal(box.txtContent.TextLength, box.txtContent.SelectionStart);
            Assert.False(box.listContent.Visible);
            Assert.Equal("3", box.selectedId);

            box.txtContent.Text = "kiw";
            Assert.Equal(new[] { "kiwi" }, Listed());
        }

        [Fact]
        public void DownArrowThenEnterInTheListPicksTheSelectedRow()
        {
            box.txtContent.Text = "ap";
            // Down moves focus into the list and selects its first row.
            Raise(box.txtContent, "OnKeyDown", new KeyEventArgs(Keys.Down));

            Assert.Equal(0, box.listContent.SelectedIndex);
            Assert.True(box.listContent.Focused);

            box.listContent.SelectedIndex = 1;
            Raise(box.listContent, "OnKeyDown", new KeyEventArgs(Keys.Enter));

            Assert.Equal("banana ", box.txtContent.Text);
            Assert.Equal("2", box.selectedId);
            Assert.False(box.listContent.Visible);

            // Enter with no row selected picks no row.
            box.txtContent.Text = "ap";
            // With no row selected, Enter leaves selectedId at "2" from the earlier pick.
            box.listContent.SelectedIndex = -1;
            Raise(box.listContent, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Assert.Equal("2", box.selectedId);
        }

        [Fact]
        public void EnterInTheTextBoxPicksTheFirstMatch()
        {
            box.txtContent.Text = "ap";
            // Enter in the text box picks the first listed row, apple, whose id is 1.
            Raise(box.txtContent, "OnKeyDown", new KeyEventArgs(Keys.Enter));

            Assert.Equal("apple ", box.txtContent.Text);
            Assert.Equal("1", box.selectedId);
            Assert.False(box.listContent.Visible);
            Assert.Equal(box.txtContent.Height, box.Height);
        }

        [Fact]
        public void MouseWheelOverTheTextBoxFocusesTheList()
        {
            box.txtContent.Text = "ap";
            // A delta of -120 is one wheel notch scrolled downward.
            Raise(box.txtContent, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));

            Assert.Equal(0, box.listContent.SelectedIndex);
            Assert.True(box.listContent.Focused);
        }

        [Fact]
        public void KeysWithNothingListedChangeNothingAndTypingStillSearches()
        {
            // "zzz" matches nothing, so Enter and Down must leave the text as typed and selectedId
            // empty.
            box.txtContent.Text = "zzz";
            Raise(box.txtContent, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Raise(box.txtContent, "OnKeyDown", new KeyEventArgs(Keys.Down));

            Assert.Equal("zzz", box.txtContent.Text);
            Assert.Equal("", box.selectedId);

            box.txtContent.Text = "kiw";
            Assert.Equal(new[] { "kiwi" }, Listed());
        }
    }
}
