/*
 * Turns a text box into a search box over contentTable, with a list box that drops down beneath
 * it. Each edit builds a DataTable LIKE filter over the columns named in searchCondition and lists
 * column 0 of up to 500 matching rows, growing the control to fit. Picking an entry by click,
 * Enter or ProcessKey writes its text into the box while isInputChange is false. The resulting
 * TextChanged then skips searching, collapses the control and copies column 1 of the chosen row
 * into selectedId, using selectedIndex and resultRows set earlier.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
 

namespace AutoCompleteTextBox
{
    public partial class AutoCompleteTextBox : UserControl
    {
        /// <summary>
        /// text控件中文本发生变化时触发
        /// </summary>
        public bool isInputChange = true;
        /// <summary>
        /// 存储检索的数据内容
        /// </summary>
        public DataTable contentTable = new DataTable();
       
        /// <summary>
        /// 构造范围内
        /// 关键字1,关键字2，关键字3 ......
        /// </summary>
        public string searchCondition="";

        /// <summary>
        /// 动态lis展示的结果
        /// </summary>
        private DataRow[] resultRows;

        /// <summary>
        /// listbox中选中的索引
        /// </summary>
        private int selectedIndex = -1;
        /// <summary>
        /// 默认的最小宽度
        /// </summary>
        private int defaultWidth = 100;
        /// <summary>
        /// 选中后数据框Id的值
        /// </summary>
        public string selectedId = "";
        /// <summary>
        /// 最近一次检索的文本
        /// </summary>
        public string searchValue = "";

        public AutoCompleteTextBox()
        {
            InitializeComponent();
            // Turning the wheel over the text box hands focus to the list, so later wheel or arrow
            // input moves through the suggestions.
            this.txtContent.MouseWheel += new MouseEventHandler(txtContent_MouseWheel);
        }

        /// <summary>
        /// 鼠标滚轮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtContent_MouseWheel(object sender, MouseEventArgs e)
        {
            if (listContent.Items.Count > 0)
            {
                // Selecting item 0 before focusing gives the list a current item to start from.
                listContent.SelectedIndex = 0;
                listContent.Focus();
            }
        }

        /// <summary>
        /// 转义LIKE表达式中的特殊字符
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            // Builds the escaped copy character by character; an empty input gives an empty
            // result.
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '[':
                    case ']':
                    case '%':
                    case '*':
                        // Bracketing makes DataTable LIKE take the wildcard or bracket literally,
                        // so "50%" becomes "50[%]".
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        // Doubling the quote keeps it inside the quoted literal, so "O'Neil"
                        // becomes "O''Neil".
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文本输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtContent_TextChanged(object sender, EventArgs e)
        {
            // False only while a selection handler is writing into the box; then the else branch
            // runs instead of a new search.
            if (isInputChange)
            {
                // With no columns there is nothing to filter, so the list and height are left as
                // they are.
                if (contentTable.Columns.Count == 0)
                {
                    return;
                }
                if (txtContent.Text.Length > 0)
                {
                    searchValue = txtContent.Text;
                    //构建查询条件key like '%name%'
                    string[] columns = searchCondition.Split(',');
                    StringBuilder strCondition = new StringBuilder("");
                    // With searchCondition "name,code" and text "ab", the loop produces "name like
                    // '%ab%' or code like '%ab%'".
                    string likeValue = EscapeLikeValue(txtContent.Text);
                    foreach (string column in columns)
                    {
                        if (strCondition.Length == 0)
                        {
                            strCondition.Append(column + " like '%" + likeValue + "%'");
                        }
                        else
                        {
                            strCondition.Append(" or " + column + " like '%" + likeValue + "%'");
                        }
                    }
                    try
                    {
                        // Any filter error, such as a column name the table lacks, is caught and
                        // treated as no matches.
                        resultRows = contentTable.Select(strCondition.ToString());
                    }
                    catch(Exception) { resultRows = new DataRow[0]; }

                    listContent.Items.Clear();
                    int i = 0;
                    foreach (DataRow dr in resultRows)
                    {
                        // The check runs before adding, so at most 500 rows are listed.
                        if (i >= 500) break;
                        // Items are added in resultRows order from 0, so a list index is also an
                        // index into resultRows; selectedIndex depends on this.
                        listContent.Items.Add(dr[0].ToString());
                        i++;
                    }
                    listContent.Visible = true;
                    //使listBox正合适的放入一屏中
                    //以文本框为主，一下都是相对高度
                    if (i <= 30)
                    {
                        // Adds one spare row of height: with a 21-pixel box, 14-pixel items and 5
                        // matches, the height is 21 + 6 × 14 = 105.
                        this.Height = txtContent.Height + (listContent.Items.Count + 1) * listContent.ItemHeight;
                    }
                    else
                    {
                        // Above 30 matches the height stops at 30 rows, 21 + 30 × 14 = 441, and
                        // the list scrolls.
                        this.Height = txtContent.Height + 30 * listContent.ItemHeight;
                    }
                    // The list fills the space below its top edge, 105 − 22 = 83 in the example
                    // above.
                    listContent.Height = this.Height - listContent.Top;
                }
                else
                {
                    // Clearing the box hides the list; VisibleChanged then restores the narrow
                    // width.
                    listContent.Items.Clear();
                    listContent.Visible = false;
                    this.Height = txtContent.Height;
                }
            }
            else
            {
                // Reached when a handler sets the text programmatically: the control collapses to
                // the text box and the caret moves to the end.
                this.Height = txtContent.Height;
                this.txtContent.SelectionStart = this.txtContent.TextLength;
                this.txtContent.SelectionLength = 0;
                if (resultRows != null && selectedIndex >= 0 && resultRows.Length>selectedIndex)
                {
                    // Column 1 of the chosen row becomes selectedId; an out-of-range index leaves
                    // the previous value.
                    selectedId = resultRows[selectedIndex][1].ToString();
                }
            }
        }

        /// <summary>
        /// 动态list鼠标选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listContent_Click(object sender, EventArgs e)
        {
            if (listContent.SelectedIndex != -1)
            {
                // Must be set before the text changes, because that change reads it to pick the
                // row for selectedId.
                selectedIndex = listContent.SelectedIndex;
                isInputChange = false;
                txtContent.Text = listContent.Text + " ";
                listContent.Items.Clear();
                listContent.Visible = false;
                this.txtContent.SelectionStart = this.txtContent.TextLength;
                this.txtContent.SelectionLength = 0;
                // Restored only after the text is written, so later typing searches again.
                isInputChange = true;
            }
        }
        /// <summary>
        /// list列表按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listContent_KeyDown(object sender, KeyEventArgs e)
        {
            // ProcessKey is the key code Windows reports while an input method editor is handling
            // the key.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.ProcessKey)//回车
            {
                isInputChange = false;
                if (listContent.Items.Count > 0)
                {
                    // The highlighted item is taken; with no highlight SelectedIndex is -1, and
                    // TextChanged then leaves selectedId unchanged.
                    selectedIndex = listContent.SelectedIndex;
                    txtContent.Text = listContent.Text + " ";
                    listContent.Items.Clear();
                    listContent.Visible = false;
                    this.txtContent.SelectionStart = this.txtContent.TextLength;
                    this.txtContent.SelectionLength = 0;
                }
                isInputChange = true;
            }
        }

        /// <summary>
        /// Down moves into the list; Enter in the box accepts the first suggestion without opening
        /// the list.
        /// </summary>
        private void txtContent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)//下方向键
            {
                if (listContent.Items.Count > 0)
                {
                    listContent.SelectedIndex = 0;
                    listContent.Focus();
                }
            }
            else if (e.KeyCode == Keys.Enter)
            {
                isInputChange = false;
                if (listContent.Items.Count > 0)
                {
                    // Enter always takes the first suggestion, so its row (resultRows[0]) supplies
                    // selectedId.
                    selectedIndex = 0;
                    txtContent.Text = listContent.Items[0].ToString() + " ";
                    listContent.Items.Clear();
                    listContent.Visible = false;
                }
                isInputChange = true;
            }
        }

        private void listContent_VisibleChanged(object sender, EventArgs e)
        {
            if (listContent.Visible)
            {
                //动态增加框到合适的宽度
                listContent.Width = 320;
                // While suggestions show, the list and control widen to a fixed 320 pixels and the
                // box is tinted.
                this.Width = 320;
                this.txtContent.BackColor = Color.FromArgb(192, 192, 255);
            }
            else
            {
                // Hiding returns both to the width captured at Load, or 100 if Load has not run.
                listContent.Width = this.defaultWidth;
                //动态减小框到最小宽度
                this.Width = this.defaultWidth;
                this.txtContent.BackColor = SystemColors.Window;
            }
        }

        private void AutoCompleteTextBox_Load(object sender, EventArgs e)
        {
            // Records the width set by the host form, so collapsing returns to the size it was
            // placed at.
            this.defaultWidth = this.Width;
        }        
    }
}
