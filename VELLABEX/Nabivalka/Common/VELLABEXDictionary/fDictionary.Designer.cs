namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{
    partial class fDictionary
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fDictionary));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grbFilter = new System.Windows.Forms.GroupBox();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.lblSearchAim = new System.Windows.Forms.Label();
            this.lblFilter = new System.Windows.Forms.Label();
            this.txtSearchString2 = new System.Windows.Forms.TextBox();
            this.txtSearchString = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dgvDictionary = new System.Windows.Forms.DataGridView();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnPrintAllRows = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPrintSelectedRows = new System.Windows.Forms.ToolStripMenuItem();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.grbFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDictionary)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grbFilter);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgvDictionary);
            this.splitContainer1.Size = new System.Drawing.Size(686, 559);
            this.splitContainer1.SplitterDistance = 67;
            this.splitContainer1.TabIndex = 0;
            // 
            // grbFilter
            // 
            this.grbFilter.Controls.Add(this.cbFilter);
            this.grbFilter.Controls.Add(this.lblSearchAim);
            this.grbFilter.Controls.Add(this.lblFilter);
            this.grbFilter.Controls.Add(this.txtSearchString2);
            this.grbFilter.Controls.Add(this.txtSearchString);
            this.grbFilter.Controls.Add(this.btnSearch);
            this.grbFilter.Location = new System.Drawing.Point(3, 3);
            this.grbFilter.Name = "grbFilter";
            this.grbFilter.Size = new System.Drawing.Size(680, 65);
            this.grbFilter.TabIndex = 11;
            this.grbFilter.TabStop = false;
            this.grbFilter.Text = "Фильтр";
            this.grbFilter.Visible = false;
            // 
            // cbFilter
            // 
            this.cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Location = new System.Drawing.Point(28, 32);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(233, 21);
            this.cbFilter.TabIndex = 8;
            this.cbFilter.Visible = false;
            this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
            // 
            // lblSearchAim
            // 
            this.lblSearchAim.AutoSize = true;
            this.lblSearchAim.Location = new System.Drawing.Point(369, 16);
            this.lblSearchAim.Name = "lblSearchAim";
            this.lblSearchAim.Size = new System.Drawing.Size(68, 13);
            this.lblSearchAim.TabIndex = 10;
            this.lblSearchAim.Text = "lblSearchAim";
            this.lblSearchAim.Visible = false;
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(28, 16);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(39, 13);
            this.lblFilter.TabIndex = 9;
            this.lblFilter.Text = "lblFilter";
            this.lblFilter.Visible = false;
            // 
            // txtSearchString2
            // 
            this.txtSearchString2.Location = new System.Drawing.Point(562, 9);
            this.txtSearchString2.Name = "txtSearchString2";
            this.txtSearchString2.Size = new System.Drawing.Size(109, 20);
            this.txtSearchString2.TabIndex = 7;
            this.txtSearchString2.Text = "заменяет comboBox";
            this.txtSearchString2.Visible = false;
            this.txtSearchString2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchString_KeyPress);
            // 
            // txtSearchString
            // 
            this.txtSearchString.Location = new System.Drawing.Point(372, 33);
            this.txtSearchString.Name = "txtSearchString";
            this.txtSearchString.Size = new System.Drawing.Size(182, 20);
            this.txtSearchString.TabIndex = 7;
            this.txtSearchString.Visible = false;
            this.txtSearchString.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchString_KeyPress);
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(578, 30);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(76, 24);
            this.btnSearch.TabIndex = 6;
            this.btnSearch.Text = "Найти";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Visible = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dgvDictionary
            // 
            this.dgvDictionary.AllowUserToAddRows = false;
            this.dgvDictionary.AllowUserToDeleteRows = false;
            this.dgvDictionary.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgvDictionary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ScrollBar;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvDictionary.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDictionary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDictionary.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvDictionary.GridColor = System.Drawing.SystemColors.Control;
            this.dgvDictionary.Location = new System.Drawing.Point(0, 0);
            this.dgvDictionary.Name = "dgvDictionary";
            this.dgvDictionary.ReadOnly = true;
            this.dgvDictionary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDictionary.Size = new System.Drawing.Size(686, 488);
            this.dgvDictionary.TabIndex = 5;
            this.dgvDictionary.Sorted += new System.EventHandler(this.dgvDictionary_Sorted);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnPrintAllRows,
            this.mnPrintSelectedRows});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(686, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "mnDictionary";
            // 
            // mnPrintAllRows
            // 
            this.mnPrintAllRows.Name = "mnPrintAllRows";
            this.mnPrintAllRows.Size = new System.Drawing.Size(61, 20);
            this.mnPrintAllRows.Text = "Печать ";
            this.mnPrintAllRows.Click += new System.EventHandler(this.mnPrintAllRows_Click);
            // 
            // mnPrintSelectedRows
            // 
            this.mnPrintSelectedRows.Name = "mnPrintSelectedRows";
            this.mnPrintSelectedRows.Size = new System.Drawing.Size(197, 20);
            this.mnPrintSelectedRows.Text = "Печать выделенного фрагмента";
            this.mnPrintSelectedRows.Click += new System.EventHandler(this.mnPrintSelectedRows_Click);
            // 
            // printPreviewDialog
            // 
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Document = this.printDocument;
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            // 
            // printDialog
            // 
            this.printDialog.UseEXDialog = true;
            // 
            // fDictionary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 583);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "fDictionary";
            this.Text = "fDictionary";
            this.Load += new System.EventHandler(this.fDictionary_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.grbFilter.ResumeLayout(false);
            this.grbFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDictionary)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ComboBox cbFilter;
        private System.Windows.Forms.TextBox txtSearchString;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.DataGridView dgvDictionary;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblSearchAim;
        private System.Windows.Forms.GroupBox grbFilter;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnPrintAllRows;
        private System.Windows.Forms.ToolStripMenuItem mnPrintSelectedRows;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.TextBox txtSearchString2;
    }
}
