namespace VELLABEX.Nabivalka.PU6.Forms
{
    partial class FormationPackForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.dgvPacks = new System.Windows.Forms.DataGridView();
            this.colNumberPack = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPU6Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colQuarter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPU6Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnUnload = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPacks)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblInfo.Size = new System.Drawing.Size(544, 32);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvPacks
            // 
            this.dgvPacks.AllowUserToAddRows = false;
            this.dgvPacks.AllowUserToDeleteRows = false;
            this.dgvPacks.AllowUserToResizeRows = false;
            this.dgvPacks.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPacks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPacks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNumberPack,
            this.colPU6Type,
            this.colYear,
            this.colQuarter,
            this.colPU6Count});
            this.dgvPacks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPacks.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.dgvPacks.Location = new System.Drawing.Point(0, 32);
            this.dgvPacks.MultiSelect = false;
            this.dgvPacks.Name = "dgvPacks";
            this.dgvPacks.RowHeadersVisible = false;
            this.dgvPacks.Size = new System.Drawing.Size(544, 241);
            this.dgvPacks.TabIndex = 1;
            this.dgvPacks.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvPacks_CellValidating);
            this.dgvPacks.CurrentCellChanged += new System.EventHandler(this.dgvPacks_CurrentCellChanged);
            // 
            // colNumberPack
            // 
            this.colNumberPack.DataPropertyName = "NumberPack";
            this.colNumberPack.HeaderText = "Номер пачки";
            this.colNumberPack.Name = "colNumberPack";
            this.colNumberPack.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPU6Type
            // 
            this.colPU6Type.DataPropertyName = "PU6TypeString";
            this.colPU6Type.HeaderText = "Тип";
            this.colPU6Type.Name = "colPU6Type";
            this.colPU6Type.ReadOnly = true;
            this.colPU6Type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colYear
            // 
            this.colYear.DataPropertyName = "Year";
            this.colYear.HeaderText = "Год";
            this.colYear.Name = "colYear";
            this.colYear.ReadOnly = true;
            this.colYear.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colQuarter
            // 
            this.colQuarter.DataPropertyName = "Quarter";
            this.colQuarter.HeaderText = "Квартал";
            this.colQuarter.Name = "colQuarter";
            this.colQuarter.ReadOnly = true;
            this.colQuarter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colPU6Count
            // 
            this.colPU6Count.DataPropertyName = "PU6Count";
            this.colPU6Count.HeaderText = "Количество форм";
            this.colPU6Count.Name = "colPU6Count";
            this.colPU6Count.ReadOnly = true;
            this.colPU6Count.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnUnload);
            this.panelButtons.Controls.Add(this.btnPrint);
            this.panelButtons.Controls.Add(this.btnValidate);
            this.panelButtons.Controls.Add(this.btnClose);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 273);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(544, 47);
            this.panelButtons.TabIndex = 2;
            // 
            // btnUnload
            // 
            this.btnUnload.Location = new System.Drawing.Point(12, 12);
            this.btnUnload.Name = "btnUnload";
            this.btnUnload.Size = new System.Drawing.Size(100, 23);
            this.btnUnload.TabIndex = 0;
            this.btnUnload.Text = "Выгрузить";
            this.btnUnload.UseVisualStyleBackColor = true;
            this.btnUnload.Click += new System.EventHandler(this.btnUnload_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(118, 12);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 23);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "Печать";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(224, 12);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(100, 23);
            this.btnValidate.TabIndex = 2;
            this.btnValidate.Text = "Проверка";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(432, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Закрыть";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // FormationPackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(544, 320);
            this.Controls.Add(this.dgvPacks);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.lblInfo);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 240);
            this.Name = "FormationPackForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Формирование пачек";
            ((System.ComponentModel.ISupportInitialize)(this.dgvPacks)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.DataGridView dgvPacks;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNumberPack;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPU6Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn colYear;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQuarter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPU6Count;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnUnload;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnClose;
    }
}
