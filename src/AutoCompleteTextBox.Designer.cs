namespace AutoCompleteTextBox
{
    partial class AutoCompleteTextBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtContent = new System.Windows.Forms.TextBox();
            this.listContent = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // txtContent
            // 
            this.txtContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtContent.Location = new System.Drawing.Point(0, 0);
            this.txtContent.Name = "txtContent";
            this.txtContent.Size = new System.Drawing.Size(154, 21);
            this.txtContent.TabIndex = 0;
            this.txtContent.TextChanged += new System.EventHandler(this.txtContent_TextChanged);
            this.txtContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtContent_KeyDown);
            // 
            // listContent
            // 
            this.listContent.BackColor = System.Drawing.Color.Gainsboro;
            this.listContent.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listContent.ForeColor = System.Drawing.Color.Blue;
            this.listContent.FormattingEnabled = true;
            this.listContent.ItemHeight = 14;
            this.listContent.Location = new System.Drawing.Point(0, 22);
            this.listContent.Name = "listContent";
            this.listContent.Size = new System.Drawing.Size(154, 18);
            this.listContent.TabIndex = 1;
            this.listContent.Visible = false;
            this.listContent.VisibleChanged += new System.EventHandler(this.listContent_VisibleChanged);
            this.listContent.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listContent_KeyDown);
            this.listContent.Click += new System.EventHandler(this.listContent_Click);
            // 
            // AutoCompleteTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.listContent);
            this.Controls.Add(this.txtContent);
            this.Name = "AutoCompleteTextBox";
            this.Size = new System.Drawing.Size(154, 21);
            this.Load += new System.EventHandler(this.AutoCompleteTextBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.ListBox listContent;
        public System.Windows.Forms.TextBox txtContent;
    }
}
