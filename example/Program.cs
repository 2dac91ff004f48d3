/*
 * Builds a five-row table of name, id and code, hosts an AutoCompleteTextBox on a 600 by 400 form
 * with that table and a search over the name and code columns, and shows the picked row's id in a
 * label. The label is refreshed from the box's selectedId whenever the inner text box's text
 * changes, and Application.Run then blocks until the form closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Example
{
    /// <summary>
    /// A form that hosts one AutoCompleteTextBox and shows the id of the picked row.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            DataTable table = new DataTable();
            table.Columns.Add("name");
            table.Columns.Add("id");
            table.Columns.Add("code");
            table.Rows.Add("Apple", "101", "APL");
            table.Rows.Add("Apricot", "102", "APR");
            table.Rows.Add("Banana", "103", "BAN");
            table.Rows.Add("Grape", "104", "GRP");
            table.Rows.Add("Pineapple", "105", "PNA");

            Form form = new Form();
            form.Text = "AutoCompleteTextBox example";
            form.Size = new Size(600, 400);

            AutoCompleteTextBox.AutoCompleteTextBox box = new AutoCompleteTextBox.AutoCompleteTextBox();
            box.Location = new Point(10, 10);
            box.Width = 200;
            box.contentTable = table;
            // A comma-separated list of the columns to search, so typing can match a row through
            // either its name or its code.
            box.searchCondition = "name,code";

            Label label = new Label();
            label.Location = new Point(340, 12);
            label.AutoSize = true;
            label.Text = "selectedId: ";
            // Reads selectedId each time the text changes, so the label follows both typing and
            // picking a row.
            box.txtContent.TextChanged += delegate { label.Text = "selectedId: " + box.selectedId; };

            form.Controls.Add(box);
            form.Controls.Add(label);
            Application.Run(form);
        }
    }
}
