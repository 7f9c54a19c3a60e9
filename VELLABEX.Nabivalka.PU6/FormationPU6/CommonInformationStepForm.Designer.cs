namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    partial class CommonInformationStepForm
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dateCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblYear = new System.Windows.Forms.Label();
            this.cbYear = new System.Windows.Forms.ComboBox();
            this.lblQuarter = new System.Windows.Forms.Label();
            this.cbQuarter = new System.Windows.Forms.ComboBox();
            this.lblPU6Type = new System.Windows.Forms.Label();
            this.cbPU6Type = new System.Windows.Forms.ComboBox();
            this.lblFillDate = new System.Windows.Forms.Label();
            this.dtpFillDate = new System.Windows.Forms.DateTimePicker();
            this.lblPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.gbPerson = new System.Windows.Forms.GroupBox();
            this.lblEnsuranceNumber = new System.Windows.Forms.Label();
            this.tbEnsuranceNumber = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.tbLastName = new System.Windows.Forms.TextBox();
            this.lblFirstName = new System.Windows.Forms.Label();
            this.tbFirstName = new System.Windows.Forms.TextBox();
            this.lblMiddleName = new System.Windows.Forms.Label();
            this.tbMiddleName = new System.Windows.Forms.TextBox();
            this.lblProfession = new System.Windows.Forms.Label();
            this.cbProfession = new System.Windows.Forms.ComboBox();
            this.lblSpecialMark = new System.Windows.Forms.Label();
            this.cbSpecialMark = new System.Windows.Forms.ComboBox();
            this.lblActivityTypeCode = new System.Windows.Forms.Label();
            this.cbActivityTypeCode = new System.Windows.Forms.ComboBox();
            this.lblTariff = new System.Windows.Forms.Label();
            this.cbTariff = new System.Windows.Forms.ComboBox();
            this.gbActivityPeriods = new System.Windows.Forms.GroupBox();
            this.dgvActivityPeriods = new System.Windows.Forms.DataGridView();
            this.dateFromColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateToColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activityTypeCodeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.extra1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.extra2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.professionCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.professionNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.specialMark1Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.specialMark2Column = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAddPeriod = new System.Windows.Forms.Button();
            this.btnRemovePeriod = new System.Windows.Forms.Button();
            this.lblExtraSum = new System.Windows.Forms.Label();
            this.tbExtra21Sum = new System.Windows.Forms.TextBox();
            this.tbExtra22Sum = new System.Windows.Forms.TextBox();
            this.mainPanel.SuspendLayout();
            this.panelSteps.SuspendLayout();
            this.gbPerson.SuspendLayout();
            this.gbActivityPeriods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivityPeriods)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.lblYear);
            this.mainPanel.Controls.Add(this.cbYear);
            this.mainPanel.Controls.Add(this.lblQuarter);
            this.mainPanel.Controls.Add(this.cbQuarter);
            this.mainPanel.Controls.Add(this.lblPU6Type);
            this.mainPanel.Controls.Add(this.cbPU6Type);
            this.mainPanel.Controls.Add(this.lblFillDate);
            this.mainPanel.Controls.Add(this.dtpFillDate);
            this.mainPanel.Controls.Add(this.lblPhone);
            this.mainPanel.Controls.Add(this.tbPhone);
            this.mainPanel.Controls.Add(this.gbPerson);
            this.mainPanel.Controls.Add(this.lblProfession);
            this.mainPanel.Controls.Add(this.cbProfession);
            this.mainPanel.Controls.Add(this.lblSpecialMark);
            this.mainPanel.Controls.Add(this.cbSpecialMark);
            this.mainPanel.Controls.Add(this.lblActivityTypeCode);
            this.mainPanel.Controls.Add(this.cbActivityTypeCode);
            this.mainPanel.Controls.Add(this.lblTariff);
            this.mainPanel.Controls.Add(this.cbTariff);
            this.mainPanel.Controls.Add(this.gbActivityPeriods);
            this.mainPanel.Size = new System.Drawing.Size(760, 493);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(422, 12);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(533, 12);
            // 
            // panelSteps
            // 
            this.panelSteps.Location = new System.Drawing.Point(0, 493);
            this.panelSteps.Size = new System.Drawing.Size(760, 47);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(644, 12);
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(12, 15);
            this.lblYear.Name = "lblYear";
            this.lblYear.Text = "Год";
            // 
            // cbYear
            // 
            this.cbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYear.Location = new System.Drawing.Point(120, 12);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(80, 21);
            this.cbYear.TabIndex = 0;
            // 
            // lblQuarter
            // 
            this.lblQuarter.AutoSize = true;
            this.lblQuarter.Location = new System.Drawing.Point(215, 15);
            this.lblQuarter.Name = "lblQuarter";
            this.lblQuarter.Text = "Квартал";
            // 
            // cbQuarter
            // 
            this.cbQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQuarter.Location = new System.Drawing.Point(275, 12);
            this.cbQuarter.Name = "cbQuarter";
            this.cbQuarter.Size = new System.Drawing.Size(100, 21);
            this.cbQuarter.TabIndex = 1;
            // 
            // lblPU6Type
            // 
            this.lblPU6Type.AutoSize = true;
            this.lblPU6Type.Location = new System.Drawing.Point(390, 15);
            this.lblPU6Type.Name = "lblPU6Type";
            this.lblPU6Type.Text = "Тип формы";
            // 
            // cbPU6Type
            // 
            this.cbPU6Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPU6Type.Location = new System.Drawing.Point(470, 12);
            this.cbPU6Type.Name = "cbPU6Type";
            this.cbPU6Type.Size = new System.Drawing.Size(278, 21);
            this.cbPU6Type.TabIndex = 2;
            // 
            // lblFillDate
            // 
            this.lblFillDate.AutoSize = true;
            this.lblFillDate.Location = new System.Drawing.Point(12, 44);
            this.lblFillDate.Name = "lblFillDate";
            this.lblFillDate.Text = "Дата заполнения";
            // 
            // dtpFillDate
            // 
            this.dtpFillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFillDate.Location = new System.Drawing.Point(120, 41);
            this.dtpFillDate.Name = "dtpFillDate";
            this.dtpFillDate.Size = new System.Drawing.Size(110, 20);
            this.dtpFillDate.TabIndex = 3;
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(390, 44);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "Телефон";
            // 
            // tbPhone
            // 
            this.tbPhone.Location = new System.Drawing.Point(470, 41);
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(160, 20);
            this.tbPhone.TabIndex = 4;
            // 
            // gbPerson
            // 
            this.gbPerson.Controls.Add(this.lblEnsuranceNumber);
            this.gbPerson.Controls.Add(this.tbEnsuranceNumber);
            this.gbPerson.Controls.Add(this.lblLastName);
            this.gbPerson.Controls.Add(this.tbLastName);
            this.gbPerson.Controls.Add(this.lblFirstName);
            this.gbPerson.Controls.Add(this.tbFirstName);
            this.gbPerson.Controls.Add(this.lblMiddleName);
            this.gbPerson.Controls.Add(this.tbMiddleName);
            this.gbPerson.Location = new System.Drawing.Point(12, 70);
            this.gbPerson.Name = "gbPerson";
            this.gbPerson.Size = new System.Drawing.Size(736, 74);
            this.gbPerson.TabIndex = 5;
            this.gbPerson.TabStop = false;
            this.gbPerson.Text = "Застрахованное лицо (из журнала ЗЛ)";
            // 
            // lblEnsuranceNumber
            // 
            this.lblEnsuranceNumber.AutoSize = true;
            this.lblEnsuranceNumber.Location = new System.Drawing.Point(10, 20);
            this.lblEnsuranceNumber.Name = "lblEnsuranceNumber";
            this.lblEnsuranceNumber.Text = "Страховой номер";
            // 
            // tbEnsuranceNumber
            // 
            this.tbEnsuranceNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbEnsuranceNumber.Location = new System.Drawing.Point(10, 40);
            this.tbEnsuranceNumber.MaxLength = 14;
            this.tbEnsuranceNumber.Name = "tbEnsuranceNumber";
            this.tbEnsuranceNumber.Size = new System.Drawing.Size(150, 20);
            this.tbEnsuranceNumber.TabIndex = 0;
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Location = new System.Drawing.Point(185, 20);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Text = "Фамилия";
            // 
            // tbLastName
            // 
            this.tbLastName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbLastName.Location = new System.Drawing.Point(185, 40);
            this.tbLastName.Name = "tbLastName";
            this.tbLastName.Size = new System.Drawing.Size(170, 20);
            this.tbLastName.TabIndex = 1;
            // 
            // lblFirstName
            // 
            this.lblFirstName.AutoSize = true;
            this.lblFirstName.Location = new System.Drawing.Point(370, 20);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Text = "Имя";
            // 
            // tbFirstName
            // 
            this.tbFirstName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbFirstName.Location = new System.Drawing.Point(370, 40);
            this.tbFirstName.Name = "tbFirstName";
            this.tbFirstName.Size = new System.Drawing.Size(170, 20);
            this.tbFirstName.TabIndex = 2;
            // 
            // lblMiddleName
            // 
            this.lblMiddleName.AutoSize = true;
            this.lblMiddleName.Location = new System.Drawing.Point(555, 20);
            this.lblMiddleName.Name = "lblMiddleName";
            this.lblMiddleName.Text = "Отчество";
            // 
            // tbMiddleName
            // 
            this.tbMiddleName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbMiddleName.Location = new System.Drawing.Point(555, 40);
            this.tbMiddleName.Name = "tbMiddleName";
            this.tbMiddleName.Size = new System.Drawing.Size(170, 20);
            this.tbMiddleName.TabIndex = 3;
            // 
            // lblProfession
            // 
            this.lblProfession.AutoSize = true;
            this.lblProfession.Location = new System.Drawing.Point(12, 157);
            this.lblProfession.Name = "lblProfession";
            this.lblProfession.Text = "Профессия";
            // 
            // cbProfession
            // 
            this.cbProfession.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfession.DropDownWidth = 700;
            this.cbProfession.Location = new System.Drawing.Point(120, 154);
            this.cbProfession.Name = "cbProfession";
            this.cbProfession.Size = new System.Drawing.Size(628, 21);
            this.cbProfession.TabIndex = 6;
            // 
            // lblSpecialMark
            // 
            this.lblSpecialMark.AutoSize = true;
            this.lblSpecialMark.Location = new System.Drawing.Point(12, 186);
            this.lblSpecialMark.Name = "lblSpecialMark";
            this.lblSpecialMark.Text = "Особая отметка";
            // 
            // cbSpecialMark
            // 
            this.cbSpecialMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSpecialMark.Location = new System.Drawing.Point(120, 183);
            this.cbSpecialMark.Name = "cbSpecialMark";
            this.cbSpecialMark.Size = new System.Drawing.Size(220, 21);
            this.cbSpecialMark.TabIndex = 7;
            // 
            // lblActivityTypeCode
            // 
            this.lblActivityTypeCode.AutoSize = true;
            this.lblActivityTypeCode.Location = new System.Drawing.Point(355, 186);
            this.lblActivityTypeCode.Name = "lblActivityTypeCode";
            this.lblActivityTypeCode.Text = "Код вида деятельности";
            // 
            // cbActivityTypeCode
            // 
            this.cbActivityTypeCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbActivityTypeCode.Location = new System.Drawing.Point(495, 183);
            this.cbActivityTypeCode.Name = "cbActivityTypeCode";
            this.cbActivityTypeCode.Size = new System.Drawing.Size(120, 21);
            this.cbActivityTypeCode.TabIndex = 8;
            // 
            // lblTariff
            // 
            this.lblTariff.AutoSize = true;
            this.lblTariff.Location = new System.Drawing.Point(625, 186);
            this.lblTariff.Name = "lblTariff";
            this.lblTariff.Text = "Тариф, %";
            // 
            // cbTariff
            // 
            this.cbTariff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTariff.Location = new System.Drawing.Point(688, 183);
            this.cbTariff.Name = "cbTariff";
            this.cbTariff.Size = new System.Drawing.Size(60, 21);
            this.cbTariff.TabIndex = 9;
            // 
            // gbActivityPeriods
            // 
            this.gbActivityPeriods.Controls.Add(this.dgvActivityPeriods);
            this.gbActivityPeriods.Controls.Add(this.btnAddPeriod);
            this.gbActivityPeriods.Controls.Add(this.btnRemovePeriod);
            this.gbActivityPeriods.Controls.Add(this.lblExtraSum);
            this.gbActivityPeriods.Controls.Add(this.tbExtra21Sum);
            this.gbActivityPeriods.Controls.Add(this.tbExtra22Sum);
            this.gbActivityPeriods.Location = new System.Drawing.Point(12, 215);
            this.gbActivityPeriods.Name = "gbActivityPeriods";
            this.gbActivityPeriods.Size = new System.Drawing.Size(736, 270);
            this.gbActivityPeriods.TabIndex = 10;
            this.gbActivityPeriods.TabStop = false;
            this.gbActivityPeriods.Text = "Периоды деятельности";
            // 
            // dgvActivityPeriods
            // 
            this.dgvActivityPeriods.AllowUserToAddRows = false;
            this.dgvActivityPeriods.AllowUserToDeleteRows = false;
            this.dgvActivityPeriods.AutoGenerateColumns = false;
            this.dgvActivityPeriods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvActivityPeriods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dateFromColumn,
            this.dateToColumn,
            this.activityTypeCodeColumn,
            this.extra1Column,
            this.extra2Column,
            this.professionCodeColumn,
            this.professionNameColumn,
            this.specialMark1Column,
            this.specialMark2Column});
            this.dgvActivityPeriods.Location = new System.Drawing.Point(10, 20);
            this.dgvActivityPeriods.Name = "dgvActivityPeriods";
            this.dgvActivityPeriods.RowHeadersWidth = 24;
            this.dgvActivityPeriods.Size = new System.Drawing.Size(716, 205);
            this.dgvActivityPeriods.TabIndex = 0;
            // 
            // dateFromColumn
            // 
            this.dateFromColumn.DataPropertyName = "DateFrom";
            dateCellStyle.Format = "dd.MM.yyyy";
            dateCellStyle.NullValue = "";
            this.dateFromColumn.DefaultCellStyle = dateCellStyle;
            this.dateFromColumn.HeaderText = "Начало периода";
            this.dateFromColumn.Name = "dateFromColumn";
            this.dateFromColumn.Width = 85;
            // 
            // dateToColumn
            // 
            this.dateToColumn.DataPropertyName = "DateTo";
            this.dateToColumn.DefaultCellStyle = dateCellStyle;
            this.dateToColumn.HeaderText = "Окончание периода";
            this.dateToColumn.Name = "dateToColumn";
            this.dateToColumn.Width = 85;
            // 
            // activityTypeCodeColumn
            // 
            this.activityTypeCodeColumn.DataPropertyName = "ActivityTypeCode";
            this.activityTypeCodeColumn.DisplayMember = "ActivityTypeCode";
            this.activityTypeCodeColumn.HeaderText = "Код вида деятельности";
            this.activityTypeCodeColumn.Name = "activityTypeCodeColumn";
            this.activityTypeCodeColumn.ValueMember = "ActivityTypeCode";
            this.activityTypeCodeColumn.Width = 110;
            // 
            // extra1Column
            // 
            this.extra1Column.DataPropertyName = "Extra1";
            this.extra1Column.HeaderText = "Доп. показатель 2.1";
            this.extra1Column.Name = "extra1Column";
            this.extra1Column.Width = 75;
            // 
            // extra2Column
            // 
            this.extra2Column.DataPropertyName = "Extra2";
            this.extra2Column.HeaderText = "Доп. показатель 2.2";
            this.extra2Column.Name = "extra2Column";
            this.extra2Column.Width = 75;
            // 
            // professionCodeColumn
            // 
            this.professionCodeColumn.DataPropertyName = "ProfessionCode";
            this.professionCodeColumn.HeaderText = "Код профессии";
            this.professionCodeColumn.Name = "professionCodeColumn";
            this.professionCodeColumn.ReadOnly = true;
            this.professionCodeColumn.Width = 70;
            // 
            // professionNameColumn
            // 
            this.professionNameColumn.DataPropertyName = "ProfessionName";
            this.professionNameColumn.HeaderText = "Профессия";
            this.professionNameColumn.Name = "professionNameColumn";
            this.professionNameColumn.ReadOnly = true;
            this.professionNameColumn.Width = 150;
            // 
            // specialMark1Column
            // 
            this.specialMark1Column.DataPropertyName = "SpecialMark1";
            this.specialMark1Column.HeaderText = "Особая отметка";
            this.specialMark1Column.Name = "specialMark1Column";
            this.specialMark1Column.ReadOnly = true;
            this.specialMark1Column.Width = 110;
            // 
            // specialMark2Column
            // 
            this.specialMark2Column.DataPropertyName = "SpecialMark2";
            this.specialMark2Column.HeaderText = "Особая отметка 2";
            this.specialMark2Column.Name = "specialMark2Column";
            this.specialMark2Column.ReadOnly = true;
            this.specialMark2Column.Width = 110;
            // 
            // btnAddPeriod
            // 
            this.btnAddPeriod.Location = new System.Drawing.Point(10, 235);
            this.btnAddPeriod.Name = "btnAddPeriod";
            this.btnAddPeriod.Size = new System.Drawing.Size(120, 23);
            this.btnAddPeriod.TabIndex = 1;
            this.btnAddPeriod.Text = "Добавить период";
            this.btnAddPeriod.UseVisualStyleBackColor = true;
            this.btnAddPeriod.Click += new System.EventHandler(this.btnAddPeriod_Click);
            // 
            // btnRemovePeriod
            // 
            this.btnRemovePeriod.Location = new System.Drawing.Point(140, 235);
            this.btnRemovePeriod.Name = "btnRemovePeriod";
            this.btnRemovePeriod.Size = new System.Drawing.Size(120, 23);
            this.btnRemovePeriod.TabIndex = 2;
            this.btnRemovePeriod.Text = "Удалить период";
            this.btnRemovePeriod.UseVisualStyleBackColor = true;
            this.btnRemovePeriod.Click += new System.EventHandler(this.btnRemovePeriod_Click);
            // 
            // lblExtraSum
            // 
            this.lblExtraSum.AutoSize = true;
            this.lblExtraSum.Location = new System.Drawing.Point(445, 240);
            this.lblExtraSum.Name = "lblExtraSum";
            this.lblExtraSum.Text = "Итого доп. показатели 2.1 / 2.2";
            // 
            // tbExtra21Sum
            // 
            this.tbExtra21Sum.Location = new System.Drawing.Point(620, 237);
            this.tbExtra21Sum.Name = "tbExtra21Sum";
            this.tbExtra21Sum.ReadOnly = true;
            this.tbExtra21Sum.Size = new System.Drawing.Size(50, 20);
            this.tbExtra21Sum.TabIndex = 3;
            this.tbExtra21Sum.TabStop = false;
            this.tbExtra21Sum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbExtra22Sum
            // 
            this.tbExtra22Sum.Location = new System.Drawing.Point(676, 237);
            this.tbExtra22Sum.Name = "tbExtra22Sum";
            this.tbExtra22Sum.ReadOnly = true;
            this.tbExtra22Sum.Size = new System.Drawing.Size(50, 20);
            this.tbExtra22Sum.TabIndex = 4;
            this.tbExtra22Sum.TabStop = false;
            this.tbExtra22Sum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CommonInformationStepForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 540);
            this.Name = "CommonInformationStepForm";
            this.Text = "Общие сведения";
            this.mainPanel.ResumeLayout(false);
            this.mainPanel.PerformLayout();
            this.panelSteps.ResumeLayout(false);
            this.gbPerson.ResumeLayout(false);
            this.gbPerson.PerformLayout();
            this.gbActivityPeriods.ResumeLayout(false);
            this.gbActivityPeriods.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvActivityPeriods)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.ComboBox cbYear;
        private System.Windows.Forms.Label lblQuarter;
        private System.Windows.Forms.ComboBox cbQuarter;
        private System.Windows.Forms.Label lblPU6Type;
        private System.Windows.Forms.ComboBox cbPU6Type;
        private System.Windows.Forms.Label lblFillDate;
        private System.Windows.Forms.DateTimePicker dtpFillDate;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.GroupBox gbPerson;
        private System.Windows.Forms.Label lblEnsuranceNumber;
        private System.Windows.Forms.TextBox tbEnsuranceNumber;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox tbLastName;
        private System.Windows.Forms.Label lblFirstName;
        private System.Windows.Forms.TextBox tbFirstName;
        private System.Windows.Forms.Label lblMiddleName;
        private System.Windows.Forms.TextBox tbMiddleName;
        private System.Windows.Forms.Label lblProfession;
        private System.Windows.Forms.ComboBox cbProfession;
        private System.Windows.Forms.Label lblSpecialMark;
        private System.Windows.Forms.ComboBox cbSpecialMark;
        private System.Windows.Forms.Label lblActivityTypeCode;
        private System.Windows.Forms.ComboBox cbActivityTypeCode;
        private System.Windows.Forms.Label lblTariff;
        private System.Windows.Forms.ComboBox cbTariff;
        private System.Windows.Forms.GroupBox gbActivityPeriods;
        private System.Windows.Forms.DataGridView dgvActivityPeriods;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateFromColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateToColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn activityTypeCodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn extra1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn extra2Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn professionCodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn professionNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn specialMark1Column;
        private System.Windows.Forms.DataGridViewTextBoxColumn specialMark2Column;
        private System.Windows.Forms.Button btnAddPeriod;
        private System.Windows.Forms.Button btnRemovePeriod;
        private System.Windows.Forms.Label lblExtraSum;
        private System.Windows.Forms.TextBox tbExtra21Sum;
        private System.Windows.Forms.TextBox tbExtra22Sum;
    }
}
