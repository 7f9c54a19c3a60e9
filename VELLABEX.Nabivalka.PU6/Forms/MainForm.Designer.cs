namespace VELLABEX.Nabivalka.PU6.Forms
{
    partial class MainForm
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
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnImportDataPackage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnImportReportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnDictionaries = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmVellabexProf = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmOkrb = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmOKRBOfficialDoc2017 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmProfDet = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmSpecialMarks = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmActivityTypes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmOrgStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmOrgSubType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnItmStatusHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.mnPersons = new System.Windows.Forms.ToolStripMenuItem();
            this.mnSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.grbFilter = new System.Windows.Forms.GroupBox();
            this.lblFilterLastName = new System.Windows.Forms.Label();
            this.tbFilterLastName = new System.Windows.Forms.TextBox();
            this.lblFilterEnsuranceNumber = new System.Windows.Forms.Label();
            this.tbFilterEnsuranceNumber = new System.Windows.Forms.TextBox();
            this.lblFilterActivityTypeCode = new System.Windows.Forms.Label();
            this.tbFilterActivityTypeCode = new System.Windows.Forms.TextBox();
            this.lblFilterTariff = new System.Windows.Forms.Label();
            this.tbFilterTariff = new System.Windows.Forms.TextBox();
            this.lblFilterFillDate = new System.Windows.Forms.Label();
            this.dtpFilterFillDate = new System.Windows.Forms.DateTimePicker();
            this.lblFilterQuarter = new System.Windows.Forms.Label();
            this.cbFilterQuarter = new System.Windows.Forms.ComboBox();
            this.lblFilterYear = new System.Windows.Forms.Label();
            this.cbFilterYear = new System.Windows.Forms.ComboBox();
            this.lblFilterPU6Type = new System.Windows.Forms.Label();
            this.cbFilterPU6Type = new System.Windows.Forms.ComboBox();
            this.btnFilter = new System.Windows.Forms.Button();
            this.btnResetFilter = new System.Windows.Forms.Button();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnUnload = new System.Windows.Forms.Button();
            this.lblCountShowedForms = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.dgvPU6Forms = new System.Windows.Forms.DataGridView();
            this.isCheckColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.validStatusColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.pu6TypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.yearColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quarterColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fillDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ensuranceNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lastNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.firstNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.middleNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activityTypeCodeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tariffColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.chbCheckAll = new System.Windows.Forms.CheckBox();
            this.grbCurrentForm = new System.Windows.Forms.GroupBox();
            this.pu6ChargeControl = new VELLABEX.Nabivalka.PU6.Controls.PU6ChargeControl();
            this.panelCurrentFormLeft = new System.Windows.Forms.Panel();
            this.panelCurrentForm = new System.Windows.Forms.Panel();
            this.panelErrors = new System.Windows.Forms.Panel();
            this.lblCurrentPerson = new System.Windows.Forms.Label();
            this.tbCurrentEnsuranceNumber = new System.Windows.Forms.TextBox();
            this.tbCurrentLastName = new System.Windows.Forms.TextBox();
            this.tbCurrentFirstName = new System.Windows.Forms.TextBox();
            this.tbCurrentMiddleName = new System.Windows.Forms.TextBox();
            this.lblCurrentProfession = new System.Windows.Forms.Label();
            this.tbCurrentProfession = new System.Windows.Forms.TextBox();
            this.lblCurrentActivityTypeCode = new System.Windows.Forms.Label();
            this.tbCurrentActivityTypeCode = new System.Windows.Forms.TextBox();
            this.lblCurrentTariff = new System.Windows.Forms.Label();
            this.tbCurrentTariff = new System.Windows.Forms.TextBox();
            this.lblCurrentPhone = new System.Windows.Forms.Label();
            this.tbCurrentPhone = new System.Windows.Forms.TextBox();
            this.lblCurrentErrors = new System.Windows.Forms.Label();
            this.tbCurrentErrors = new System.Windows.Forms.TextBox();
            this.grbLastQuarter = new System.Windows.Forms.GroupBox();
            this.lblLastQuarterYear = new System.Windows.Forms.Label();
            this.cbLastQuarterYear = new System.Windows.Forms.ComboBox();
            this.lblLastQuarterQuarter = new System.Windows.Forms.Label();
            this.cbLastQuarterQuarter = new System.Windows.Forms.ComboBox();
            this.lblLastQuarterTariff = new System.Windows.Forms.Label();
            this.cbLastQuarterTariff = new System.Windows.Forms.ComboBox();
            this.lblLastQuarterFormsCountName = new System.Windows.Forms.Label();
            this.lblLastQuarterFormsCount = new System.Windows.Forms.Label();
            this.lblLastQuarterPaymentSumName = new System.Windows.Forms.Label();
            this.lblLastQuarterPaymentSum = new System.Windows.Forms.Label();
            this.lblLastQuarterContributionSumName = new System.Windows.Forms.Label();
            this.lblLastQuarterContributionSum = new System.Windows.Forms.Label();
            this.lblLastQuarterContributionName = new System.Windows.Forms.Label();
            this.lblLastQuarterContribution = new System.Windows.Forms.Label();
            this.menuStrip.SuspendLayout();
            this.grbFilter.SuspendLayout();
            this.panelButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPU6Forms)).BeginInit();
            this.grbCurrentForm.SuspendLayout();
            this.panelCurrentFormLeft.SuspendLayout();
            this.panelCurrentForm.SuspendLayout();
            this.panelErrors.SuspendLayout();
            this.grbLastQuarter.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnImport,
            this.mnDictionaries,
            this.mnPersons,
            this.mnSettings});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1074, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // mnImport
            // 
            this.mnImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnImportDataPackage,
            this.mnImportReportFile});
            this.mnImport.Name = "mnImport";
            this.mnImport.Text = "Импорт";
            // 
            // mnImportDataPackage
            // 
            this.mnImportDataPackage.Name = "mnImportDataPackage";
            this.mnImportDataPackage.Text = "Импорт пакета данных";
            this.mnImportDataPackage.Click += new System.EventHandler(this.mnImportDataPackage_Click);
            // 
            // mnImportReportFile
            // 
            this.mnImportReportFile.Name = "mnImportReportFile";
            this.mnImportReportFile.Text = "Импорт файла отчёта";
            this.mnImportReportFile.Click += new System.EventHandler(this.mnImportReportFile_Click);
            // 
            // mnDictionaries
            // 
            this.mnDictionaries.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnItmVellabexProf,
            this.mnItmOkrb,
            this.mnItmOKRBOfficialDoc2017,
            this.mnItmProfDet,
            this.mnItmSpecialMarks,
            this.mnItmActivityTypes,
            this.mnItmOrgStatus,
            this.mnItmOrgSubType,
            this.mnItmStatusHistory});
            this.mnDictionaries.Name = "mnDictionaries";
            this.mnDictionaries.Text = "Справочники";
            // 
            // mnItmVellabexProf
            // 
            this.mnItmVellabexProf.Name = "mnItmVellabexProf";
            this.mnItmVellabexProf.Text = "Профессии (должности) для целей ППС";
            this.mnItmVellabexProf.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmOkrb
            // 
            this.mnItmOkrb.Name = "mnItmOkrb";
            this.mnItmOkrb.Text = "Профессии (должности) по ОКРБ";
            this.mnItmOkrb.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmOKRBOfficialDoc2017
            // 
            this.mnItmOKRBOfficialDoc2017.Name = "mnItmOKRBOfficialDoc2017";
            this.mnItmOKRBOfficialDoc2017.Text = "Профессии (должности) по ОКРБ-2017";
            this.mnItmOKRBOfficialDoc2017.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmProfDet
            // 
            this.mnItmProfDet.Name = "mnItmProfDet";
            this.mnItmProfDet.Text = "Производные должности";
            this.mnItmProfDet.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmSpecialMarks
            // 
            this.mnItmSpecialMarks.Name = "mnItmSpecialMarks";
            this.mnItmSpecialMarks.Text = "Особые показатели";
            this.mnItmSpecialMarks.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmActivityTypes
            // 
            this.mnItmActivityTypes.Name = "mnItmActivityTypes";
            this.mnItmActivityTypes.Text = "Виды деятельности";
            this.mnItmActivityTypes.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmOrgStatus
            // 
            this.mnItmOrgStatus.Name = "mnItmOrgStatus";
            this.mnItmOrgStatus.Text = "Статусы страхователей";
            this.mnItmOrgStatus.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmOrgSubType
            // 
            this.mnItmOrgSubType.Name = "mnItmOrgSubType";
            this.mnItmOrgSubType.Text = "Подтипы структурных подразделений";
            this.mnItmOrgSubType.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnItmStatusHistory
            // 
            this.mnItmStatusHistory.Name = "mnItmStatusHistory";
            this.mnItmStatusHistory.Text = "История статусов страхователя";
            this.mnItmStatusHistory.Click += new System.EventHandler(this.mnDictionary_Click);
            // 
            // mnPersons
            // 
            this.mnPersons.Name = "mnPersons";
            this.mnPersons.Text = "Журнал ЗЛ";
            this.mnPersons.Click += new System.EventHandler(this.mnPersons_Click);
            // 
            // mnSettings
            // 
            this.mnSettings.Name = "mnSettings";
            this.mnSettings.Text = "Настройки";
            this.mnSettings.Click += new System.EventHandler(this.mnSettings_Click);
            // 
            // grbFilter
            // 
            this.grbFilter.Controls.Add(this.lblFilterLastName);
            this.grbFilter.Controls.Add(this.tbFilterLastName);
            this.grbFilter.Controls.Add(this.lblFilterEnsuranceNumber);
            this.grbFilter.Controls.Add(this.tbFilterEnsuranceNumber);
            this.grbFilter.Controls.Add(this.lblFilterActivityTypeCode);
            this.grbFilter.Controls.Add(this.tbFilterActivityTypeCode);
            this.grbFilter.Controls.Add(this.lblFilterTariff);
            this.grbFilter.Controls.Add(this.tbFilterTariff);
            this.grbFilter.Controls.Add(this.lblFilterFillDate);
            this.grbFilter.Controls.Add(this.dtpFilterFillDate);
            this.grbFilter.Controls.Add(this.lblFilterQuarter);
            this.grbFilter.Controls.Add(this.cbFilterQuarter);
            this.grbFilter.Controls.Add(this.lblFilterYear);
            this.grbFilter.Controls.Add(this.cbFilterYear);
            this.grbFilter.Controls.Add(this.lblFilterPU6Type);
            this.grbFilter.Controls.Add(this.cbFilterPU6Type);
            this.grbFilter.Controls.Add(this.btnFilter);
            this.grbFilter.Controls.Add(this.btnResetFilter);
            this.grbFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbFilter.Location = new System.Drawing.Point(0, 24);
            this.grbFilter.Name = "grbFilter";
            this.grbFilter.Size = new System.Drawing.Size(1074, 78);
            this.grbFilter.TabIndex = 1;
            this.grbFilter.TabStop = false;
            this.grbFilter.Text = "Фильтр";
            // 
            // lblFilterLastName
            // 
            this.lblFilterLastName.AutoSize = true;
            this.lblFilterLastName.Location = new System.Drawing.Point(9, 22);
            this.lblFilterLastName.Name = "lblFilterLastName";
            this.lblFilterLastName.Text = "Фамилия";
            // 
            // tbFilterLastName
            // 
            this.tbFilterLastName.Location = new System.Drawing.Point(105, 19);
            this.tbFilterLastName.Name = "tbFilterLastName";
            this.tbFilterLastName.Size = new System.Drawing.Size(140, 20);
            this.tbFilterLastName.TabIndex = 0;
            // 
            // lblFilterEnsuranceNumber
            // 
            this.lblFilterEnsuranceNumber.AutoSize = true;
            this.lblFilterEnsuranceNumber.Location = new System.Drawing.Point(257, 22);
            this.lblFilterEnsuranceNumber.Name = "lblFilterEnsuranceNumber";
            this.lblFilterEnsuranceNumber.Text = "Страховой номер";
            // 
            // tbFilterEnsuranceNumber
            // 
            this.tbFilterEnsuranceNumber.Location = new System.Drawing.Point(362, 19);
            this.tbFilterEnsuranceNumber.Name = "tbFilterEnsuranceNumber";
            this.tbFilterEnsuranceNumber.Size = new System.Drawing.Size(125, 20);
            this.tbFilterEnsuranceNumber.TabIndex = 1;
            // 
            // lblFilterActivityTypeCode
            // 
            this.lblFilterActivityTypeCode.AutoSize = true;
            this.lblFilterActivityTypeCode.Location = new System.Drawing.Point(499, 22);
            this.lblFilterActivityTypeCode.Name = "lblFilterActivityTypeCode";
            this.lblFilterActivityTypeCode.Text = "Вид деятельности";
            // 
            // tbFilterActivityTypeCode
            // 
            this.tbFilterActivityTypeCode.Location = new System.Drawing.Point(604, 19);
            this.tbFilterActivityTypeCode.Name = "tbFilterActivityTypeCode";
            this.tbFilterActivityTypeCode.Size = new System.Drawing.Size(110, 20);
            this.tbFilterActivityTypeCode.TabIndex = 2;
            // 
            // lblFilterTariff
            // 
            this.lblFilterTariff.AutoSize = true;
            this.lblFilterTariff.Location = new System.Drawing.Point(726, 22);
            this.lblFilterTariff.Name = "lblFilterTariff";
            this.lblFilterTariff.Text = "Тариф";
            // 
            // tbFilterTariff
            // 
            this.tbFilterTariff.Location = new System.Drawing.Point(766, 19);
            this.tbFilterTariff.Name = "tbFilterTariff";
            this.tbFilterTariff.Size = new System.Drawing.Size(60, 20);
            this.tbFilterTariff.TabIndex = 3;
            // 
            // lblFilterFillDate
            // 
            this.lblFilterFillDate.AutoSize = true;
            this.lblFilterFillDate.Location = new System.Drawing.Point(9, 50);
            this.lblFilterFillDate.Name = "lblFilterFillDate";
            this.lblFilterFillDate.Text = "Дата заполнения";
            // 
            // dtpFilterFillDate
            // 
            this.dtpFilterFillDate.Checked = false;
            this.dtpFilterFillDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFilterFillDate.Location = new System.Drawing.Point(105, 47);
            this.dtpFilterFillDate.Name = "dtpFilterFillDate";
            this.dtpFilterFillDate.ShowCheckBox = true;
            this.dtpFilterFillDate.Size = new System.Drawing.Size(140, 20);
            this.dtpFilterFillDate.TabIndex = 4;
            // 
            // lblFilterQuarter
            // 
            this.lblFilterQuarter.AutoSize = true;
            this.lblFilterQuarter.Location = new System.Drawing.Point(257, 50);
            this.lblFilterQuarter.Name = "lblFilterQuarter";
            this.lblFilterQuarter.Text = "Квартал";
            // 
            // cbFilterQuarter
            // 
            this.cbFilterQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterQuarter.Location = new System.Drawing.Point(362, 47);
            this.cbFilterQuarter.Name = "cbFilterQuarter";
            this.cbFilterQuarter.Size = new System.Drawing.Size(125, 21);
            this.cbFilterQuarter.TabIndex = 5;
            // 
            // lblFilterYear
            // 
            this.lblFilterYear.AutoSize = true;
            this.lblFilterYear.Location = new System.Drawing.Point(499, 50);
            this.lblFilterYear.Name = "lblFilterYear";
            this.lblFilterYear.Text = "Год";
            // 
            // cbFilterYear
            // 
            this.cbFilterYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterYear.Location = new System.Drawing.Point(604, 47);
            this.cbFilterYear.Name = "cbFilterYear";
            this.cbFilterYear.Size = new System.Drawing.Size(110, 21);
            this.cbFilterYear.TabIndex = 6;
            // 
            // lblFilterPU6Type
            // 
            this.lblFilterPU6Type.AutoSize = true;
            this.lblFilterPU6Type.Location = new System.Drawing.Point(726, 50);
            this.lblFilterPU6Type.Name = "lblFilterPU6Type";
            this.lblFilterPU6Type.Text = "Тип";
            // 
            // cbFilterPU6Type
            // 
            this.cbFilterPU6Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilterPU6Type.Location = new System.Drawing.Point(766, 47);
            this.cbFilterPU6Type.Name = "cbFilterPU6Type";
            this.cbFilterPU6Type.Size = new System.Drawing.Size(170, 21);
            this.cbFilterPU6Type.TabIndex = 7;
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(960, 17);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(100, 23);
            this.btnFilter.TabIndex = 8;
            this.btnFilter.Text = "Фильтр";
            this.btnFilter.Click += new System.EventHandler(this.btnFilter_Click);
            // 
            // btnResetFilter
            // 
            this.btnResetFilter.Location = new System.Drawing.Point(960, 45);
            this.btnResetFilter.Name = "btnResetFilter";
            this.btnResetFilter.Size = new System.Drawing.Size(100, 23);
            this.btnResetFilter.TabIndex = 9;
            this.btnResetFilter.Text = "Сбросить";
            this.btnResetFilter.Click += new System.EventHandler(this.btnResetFilter_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnAdd);
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnDelete);
            this.panelButtons.Controls.Add(this.btnValidate);
            this.panelButtons.Controls.Add(this.btnPrint);
            this.panelButtons.Controls.Add(this.btnUnload);
            this.panelButtons.Controls.Add(this.lblCountShowedForms);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelButtons.Location = new System.Drawing.Point(0, 102);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1074, 36);
            this.panelButtons.TabIndex = 2;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(6, 6);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(110, 25);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Добавить";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(122, 6);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(120, 25);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Редактирование";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(248, 6);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 25);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Удалить";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnValidate
            // 
            this.btnValidate.Location = new System.Drawing.Point(364, 6);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(110, 25);
            this.btnValidate.TabIndex = 3;
            this.btnValidate.Text = "Проверка";
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(480, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(110, 25);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "Печать";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnUnload
            // 
            this.btnUnload.Location = new System.Drawing.Point(596, 6);
            this.btnUnload.Name = "btnUnload";
            this.btnUnload.Size = new System.Drawing.Size(110, 25);
            this.btnUnload.TabIndex = 5;
            this.btnUnload.Text = "Выгрузка";
            this.btnUnload.Click += new System.EventHandler(this.btnUnload_Click);
            // 
            // lblCountShowedForms
            // 
            this.lblCountShowedForms.AutoSize = true;
            this.lblCountShowedForms.Location = new System.Drawing.Point(730, 12);
            this.lblCountShowedForms.Name = "lblCountShowedForms";
            this.lblCountShowedForms.Text = "";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer.Location = new System.Drawing.Point(0, 138);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.chbCheckAll);
            this.splitContainer.Panel1.Controls.Add(this.dgvPU6Forms);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grbCurrentForm);
            this.splitContainer.Size = new System.Drawing.Size(1074, 570);
            this.splitContainer.SplitterDistance = 240;
            this.splitContainer.TabIndex = 3;
            // 
            // dgvPU6Forms
            // 
            this.dgvPU6Forms.AllowUserToAddRows = false;
            this.dgvPU6Forms.AllowUserToDeleteRows = false;
            this.dgvPU6Forms.AllowUserToResizeRows = false;
            this.dgvPU6Forms.AutoGenerateColumns = false;
            this.dgvPU6Forms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPU6Forms.ColumnHeadersHeight = 24;
            this.dgvPU6Forms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.isCheckColumn,
            this.validStatusColumn,
            this.pu6TypeColumn,
            this.yearColumn,
            this.quarterColumn,
            this.fillDateColumn,
            this.ensuranceNumberColumn,
            this.lastNameColumn,
            this.firstNameColumn,
            this.middleNameColumn,
            this.activityTypeCodeColumn,
            this.tariffColumn});
            this.dgvPU6Forms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPU6Forms.Location = new System.Drawing.Point(0, 0);
            this.dgvPU6Forms.MultiSelect = false;
            this.dgvPU6Forms.Name = "dgvPU6Forms";
            this.dgvPU6Forms.RowHeadersVisible = false;
            this.dgvPU6Forms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPU6Forms.Size = new System.Drawing.Size(1074, 240);
            this.dgvPU6Forms.TabIndex = 0;
            this.dgvPU6Forms.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvPU6Forms_CellFormatting);
            this.dgvPU6Forms.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPU6Forms_CellContentClick);
            this.dgvPU6Forms.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvPU6Forms_CurrentCellDirtyStateChanged);
            this.dgvPU6Forms.SelectionChanged += new System.EventHandler(this.dgvPU6Forms_SelectionChanged);
            this.dgvPU6Forms.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvPU6Forms_ColumnWidthChanged);
            this.dgvPU6Forms.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvPU6Forms_Scroll);
            // 
            // isCheckColumn
            // 
            this.isCheckColumn.DataPropertyName = "IsCheck";
            this.isCheckColumn.HeaderText = "";
            this.isCheckColumn.Name = "isCheckColumn";
            this.isCheckColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.isCheckColumn.Width = 24;
            // 
            // validStatusColumn
            // 
            this.validStatusColumn.DataPropertyName = "PU6ValidStatus";
            this.validStatusColumn.HeaderText = "";
            this.validStatusColumn.Name = "validStatusColumn";
            this.validStatusColumn.ReadOnly = true;
            this.validStatusColumn.Width = 24;
            // 
            // pu6TypeColumn
            // 
            this.pu6TypeColumn.DataPropertyName = "PU6TypeString";
            this.pu6TypeColumn.HeaderText = "Тип";
            this.pu6TypeColumn.Name = "pu6TypeColumn";
            this.pu6TypeColumn.ReadOnly = true;
            this.pu6TypeColumn.Width = 40;
            // 
            // yearColumn
            // 
            this.yearColumn.DataPropertyName = "Year";
            this.yearColumn.HeaderText = "Год";
            this.yearColumn.Name = "yearColumn";
            this.yearColumn.ReadOnly = true;
            this.yearColumn.Width = 45;
            // 
            // quarterColumn
            // 
            this.quarterColumn.DataPropertyName = "Quarter";
            this.quarterColumn.HeaderText = "Кв.";
            this.quarterColumn.Name = "quarterColumn";
            this.quarterColumn.ReadOnly = true;
            this.quarterColumn.Width = 35;
            // 
            // fillDateColumn
            // 
            this.fillDateColumn.DataPropertyName = "FillDate";
            this.fillDateColumn.DefaultCellStyle.Format = "d";
            this.fillDateColumn.HeaderText = "Дата заполнения";
            this.fillDateColumn.Name = "fillDateColumn";
            this.fillDateColumn.ReadOnly = true;
            this.fillDateColumn.Width = 90;
            // 
            // ensuranceNumberColumn
            // 
            this.ensuranceNumberColumn.DataPropertyName = "EnsuranceNumber";
            this.ensuranceNumberColumn.HeaderText = "Страховой номер";
            this.ensuranceNumberColumn.Name = "ensuranceNumberColumn";
            this.ensuranceNumberColumn.ReadOnly = true;
            this.ensuranceNumberColumn.Width = 110;
            // 
            // lastNameColumn
            // 
            this.lastNameColumn.DataPropertyName = "LastName";
            this.lastNameColumn.HeaderText = "Фамилия";
            this.lastNameColumn.Name = "lastNameColumn";
            this.lastNameColumn.ReadOnly = true;
            this.lastNameColumn.Width = 130;
            // 
            // firstNameColumn
            // 
            this.firstNameColumn.DataPropertyName = "FirstName";
            this.firstNameColumn.HeaderText = "Имя";
            this.firstNameColumn.Name = "firstNameColumn";
            this.firstNameColumn.ReadOnly = true;
            this.firstNameColumn.Width = 110;
            // 
            // middleNameColumn
            // 
            this.middleNameColumn.DataPropertyName = "MiddleName";
            this.middleNameColumn.HeaderText = "Отчество";
            this.middleNameColumn.Name = "middleNameColumn";
            this.middleNameColumn.ReadOnly = true;
            this.middleNameColumn.Width = 130;
            // 
            // activityTypeCodeColumn
            // 
            this.activityTypeCodeColumn.DataPropertyName = "ActivityTypeCode";
            this.activityTypeCodeColumn.HeaderText = "Вид деятельности";
            this.activityTypeCodeColumn.Name = "activityTypeCodeColumn";
            this.activityTypeCodeColumn.ReadOnly = true;
            this.activityTypeCodeColumn.Width = 110;
            // 
            // tariffColumn
            // 
            this.tariffColumn.DataPropertyName = "Tariff";
            this.tariffColumn.HeaderText = "Тариф";
            this.tariffColumn.Name = "tariffColumn";
            this.tariffColumn.ReadOnly = true;
            this.tariffColumn.Width = 50;
            // 
            // chbCheckAll
            // 
            this.chbCheckAll.BackColor = System.Drawing.SystemColors.Control;
            this.chbCheckAll.Location = new System.Drawing.Point(5, 5);
            this.chbCheckAll.Name = "chbCheckAll";
            this.chbCheckAll.Size = new System.Drawing.Size(14, 14);
            this.chbCheckAll.TabIndex = 1;
            // 
            // grbCurrentForm
            // 
            this.grbCurrentForm.Controls.Add(this.pu6ChargeControl);
            this.grbCurrentForm.Controls.Add(this.panelCurrentFormLeft);
            this.grbCurrentForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbCurrentForm.Location = new System.Drawing.Point(0, 0);
            this.grbCurrentForm.Name = "grbCurrentForm";
            this.grbCurrentForm.Size = new System.Drawing.Size(1074, 326);
            this.grbCurrentForm.TabIndex = 0;
            this.grbCurrentForm.TabStop = false;
            this.grbCurrentForm.Text = "Выбранная форма ПУ-6";
            // 
            // pu6ChargeControl
            // 
            this.pu6ChargeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pu6ChargeControl.Location = new System.Drawing.Point(443, 16);
            this.pu6ChargeControl.Name = "pu6ChargeControl";
            this.pu6ChargeControl.Size = new System.Drawing.Size(628, 307);
            this.pu6ChargeControl.TabIndex = 1;
            // 
            // panelCurrentFormLeft
            // 
            this.panelCurrentFormLeft.Controls.Add(this.panelErrors);
            this.panelCurrentFormLeft.Controls.Add(this.panelCurrentForm);
            this.panelCurrentFormLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelCurrentFormLeft.Location = new System.Drawing.Point(3, 16);
            this.panelCurrentFormLeft.Name = "panelCurrentFormLeft";
            this.panelCurrentFormLeft.Size = new System.Drawing.Size(440, 307);
            this.panelCurrentFormLeft.TabIndex = 0;
            // 
            // panelCurrentForm
            // 
            this.panelCurrentForm.Controls.Add(this.lblCurrentPerson);
            this.panelCurrentForm.Controls.Add(this.tbCurrentEnsuranceNumber);
            this.panelCurrentForm.Controls.Add(this.tbCurrentLastName);
            this.panelCurrentForm.Controls.Add(this.tbCurrentFirstName);
            this.panelCurrentForm.Controls.Add(this.tbCurrentMiddleName);
            this.panelCurrentForm.Controls.Add(this.lblCurrentProfession);
            this.panelCurrentForm.Controls.Add(this.tbCurrentProfession);
            this.panelCurrentForm.Controls.Add(this.lblCurrentActivityTypeCode);
            this.panelCurrentForm.Controls.Add(this.tbCurrentActivityTypeCode);
            this.panelCurrentForm.Controls.Add(this.lblCurrentTariff);
            this.panelCurrentForm.Controls.Add(this.tbCurrentTariff);
            this.panelCurrentForm.Controls.Add(this.lblCurrentPhone);
            this.panelCurrentForm.Controls.Add(this.tbCurrentPhone);
            this.panelCurrentForm.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCurrentForm.Location = new System.Drawing.Point(0, 0);
            this.panelCurrentForm.Name = "panelCurrentForm";
            this.panelCurrentForm.Size = new System.Drawing.Size(440, 130);
            this.panelCurrentForm.TabIndex = 0;
            // 
            // lblCurrentPerson
            // 
            this.lblCurrentPerson.AutoSize = true;
            this.lblCurrentPerson.Location = new System.Drawing.Point(3, 6);
            this.lblCurrentPerson.Name = "lblCurrentPerson";
            this.lblCurrentPerson.Text = "Застрахованное лицо";
            // 
            // tbCurrentEnsuranceNumber
            // 
            this.tbCurrentEnsuranceNumber.Location = new System.Drawing.Point(3, 24);
            this.tbCurrentEnsuranceNumber.Name = "tbCurrentEnsuranceNumber";
            this.tbCurrentEnsuranceNumber.ReadOnly = true;
            this.tbCurrentEnsuranceNumber.Size = new System.Drawing.Size(95, 20);
            this.tbCurrentEnsuranceNumber.TabIndex = 0;
            // 
            // tbCurrentLastName
            // 
            this.tbCurrentLastName.Location = new System.Drawing.Point(104, 24);
            this.tbCurrentLastName.Name = "tbCurrentLastName";
            this.tbCurrentLastName.ReadOnly = true;
            this.tbCurrentLastName.Size = new System.Drawing.Size(105, 20);
            this.tbCurrentLastName.TabIndex = 1;
            // 
            // tbCurrentFirstName
            // 
            this.tbCurrentFirstName.Location = new System.Drawing.Point(215, 24);
            this.tbCurrentFirstName.Name = "tbCurrentFirstName";
            this.tbCurrentFirstName.ReadOnly = true;
            this.tbCurrentFirstName.Size = new System.Drawing.Size(95, 20);
            this.tbCurrentFirstName.TabIndex = 2;
            // 
            // tbCurrentMiddleName
            // 
            this.tbCurrentMiddleName.Location = new System.Drawing.Point(316, 24);
            this.tbCurrentMiddleName.Name = "tbCurrentMiddleName";
            this.tbCurrentMiddleName.ReadOnly = true;
            this.tbCurrentMiddleName.Size = new System.Drawing.Size(105, 20);
            this.tbCurrentMiddleName.TabIndex = 3;
            // 
            // lblCurrentProfession
            // 
            this.lblCurrentProfession.AutoSize = true;
            this.lblCurrentProfession.Location = new System.Drawing.Point(3, 53);
            this.lblCurrentProfession.Name = "lblCurrentProfession";
            this.lblCurrentProfession.Text = "Профессия";
            // 
            // tbCurrentProfession
            // 
            this.tbCurrentProfession.Location = new System.Drawing.Point(109, 50);
            this.tbCurrentProfession.Name = "tbCurrentProfession";
            this.tbCurrentProfession.ReadOnly = true;
            this.tbCurrentProfession.Size = new System.Drawing.Size(325, 20);
            this.tbCurrentProfession.TabIndex = 4;
            // 
            // lblCurrentActivityTypeCode
            // 
            this.lblCurrentActivityTypeCode.AutoSize = true;
            this.lblCurrentActivityTypeCode.Location = new System.Drawing.Point(3, 79);
            this.lblCurrentActivityTypeCode.Name = "lblCurrentActivityTypeCode";
            this.lblCurrentActivityTypeCode.Text = "Вид деятельности";
            // 
            // tbCurrentActivityTypeCode
            // 
            this.tbCurrentActivityTypeCode.Location = new System.Drawing.Point(109, 76);
            this.tbCurrentActivityTypeCode.Name = "tbCurrentActivityTypeCode";
            this.tbCurrentActivityTypeCode.ReadOnly = true;
            this.tbCurrentActivityTypeCode.Size = new System.Drawing.Size(120, 20);
            this.tbCurrentActivityTypeCode.TabIndex = 5;
            // 
            // lblCurrentTariff
            // 
            this.lblCurrentTariff.AutoSize = true;
            this.lblCurrentTariff.Location = new System.Drawing.Point(235, 79);
            this.lblCurrentTariff.Name = "lblCurrentTariff";
            this.lblCurrentTariff.Text = "Тариф";
            // 
            // tbCurrentTariff
            // 
            this.tbCurrentTariff.Location = new System.Drawing.Point(285, 76);
            this.tbCurrentTariff.Name = "tbCurrentTariff";
            this.tbCurrentTariff.ReadOnly = true;
            this.tbCurrentTariff.Size = new System.Drawing.Size(60, 20);
            this.tbCurrentTariff.TabIndex = 6;
            // 
            // lblCurrentPhone
            // 
            this.lblCurrentPhone.AutoSize = true;
            this.lblCurrentPhone.Location = new System.Drawing.Point(3, 105);
            this.lblCurrentPhone.Name = "lblCurrentPhone";
            this.lblCurrentPhone.Text = "Телефон";
            // 
            // tbCurrentPhone
            // 
            this.tbCurrentPhone.Location = new System.Drawing.Point(109, 102);
            this.tbCurrentPhone.Name = "tbCurrentPhone";
            this.tbCurrentPhone.ReadOnly = true;
            this.tbCurrentPhone.Size = new System.Drawing.Size(120, 20);
            this.tbCurrentPhone.TabIndex = 7;
            // 
            // panelErrors
            // 
            this.panelErrors.Controls.Add(this.tbCurrentErrors);
            this.panelErrors.Controls.Add(this.lblCurrentErrors);
            this.panelErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelErrors.Location = new System.Drawing.Point(0, 130);
            this.panelErrors.Name = "panelErrors";
            this.panelErrors.Size = new System.Drawing.Size(440, 177);
            this.panelErrors.TabIndex = 2;
            // 
            // lblCurrentErrors
            // 
            this.lblCurrentErrors.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCurrentErrors.Location = new System.Drawing.Point(0, 0);
            this.lblCurrentErrors.Name = "lblCurrentErrors";
            this.lblCurrentErrors.Size = new System.Drawing.Size(440, 18);
            this.lblCurrentErrors.Text = "Ошибки проверки";
            // 
            // tbCurrentErrors
            // 
            this.tbCurrentErrors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbCurrentErrors.ForeColor = System.Drawing.Color.DarkRed;
            this.tbCurrentErrors.Location = new System.Drawing.Point(0, 18);
            this.tbCurrentErrors.Multiline = true;
            this.tbCurrentErrors.Name = "tbCurrentErrors";
            this.tbCurrentErrors.ReadOnly = true;
            this.tbCurrentErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbCurrentErrors.Size = new System.Drawing.Size(440, 159);
            this.tbCurrentErrors.TabIndex = 0;
            // 
            // grbLastQuarter
            // 
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterYear);
            this.grbLastQuarter.Controls.Add(this.cbLastQuarterYear);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterQuarter);
            this.grbLastQuarter.Controls.Add(this.cbLastQuarterQuarter);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterTariff);
            this.grbLastQuarter.Controls.Add(this.cbLastQuarterTariff);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterFormsCountName);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterFormsCount);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterPaymentSumName);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterPaymentSum);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterContributionSumName);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterContributionSum);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterContributionName);
            this.grbLastQuarter.Controls.Add(this.lblLastQuarterContribution);
            this.grbLastQuarter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grbLastQuarter.Location = new System.Drawing.Point(0, 708);
            this.grbLastQuarter.Name = "grbLastQuarter";
            this.grbLastQuarter.Size = new System.Drawing.Size(1074, 72);
            this.grbLastQuarter.TabIndex = 4;
            this.grbLastQuarter.TabStop = false;
            this.grbLastQuarter.Text = "Сведения за квартал";
            // 
            // lblLastQuarterYear
            // 
            this.lblLastQuarterYear.AutoSize = true;
            this.lblLastQuarterYear.Location = new System.Drawing.Point(9, 22);
            this.lblLastQuarterYear.Name = "lblLastQuarterYear";
            this.lblLastQuarterYear.Text = "Год";
            // 
            // cbLastQuarterYear
            // 
            this.cbLastQuarterYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLastQuarterYear.Location = new System.Drawing.Point(9, 40);
            this.cbLastQuarterYear.Name = "cbLastQuarterYear";
            this.cbLastQuarterYear.Size = new System.Drawing.Size(80, 21);
            this.cbLastQuarterYear.TabIndex = 0;
            // 
            // lblLastQuarterQuarter
            // 
            this.lblLastQuarterQuarter.AutoSize = true;
            this.lblLastQuarterQuarter.Location = new System.Drawing.Point(100, 22);
            this.lblLastQuarterQuarter.Name = "lblLastQuarterQuarter";
            this.lblLastQuarterQuarter.Text = "Квартал";
            // 
            // cbLastQuarterQuarter
            // 
            this.cbLastQuarterQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLastQuarterQuarter.Location = new System.Drawing.Point(100, 40);
            this.cbLastQuarterQuarter.Name = "cbLastQuarterQuarter";
            this.cbLastQuarterQuarter.Size = new System.Drawing.Size(100, 21);
            this.cbLastQuarterQuarter.TabIndex = 1;
            // 
            // lblLastQuarterTariff
            // 
            this.lblLastQuarterTariff.AutoSize = true;
            this.lblLastQuarterTariff.Location = new System.Drawing.Point(211, 22);
            this.lblLastQuarterTariff.Name = "lblLastQuarterTariff";
            this.lblLastQuarterTariff.Text = "Тариф";
            // 
            // cbLastQuarterTariff
            // 
            this.cbLastQuarterTariff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLastQuarterTariff.Location = new System.Drawing.Point(211, 40);
            this.cbLastQuarterTariff.Name = "cbLastQuarterTariff";
            this.cbLastQuarterTariff.Size = new System.Drawing.Size(80, 21);
            this.cbLastQuarterTariff.TabIndex = 2;
            // 
            // lblLastQuarterFormsCountName
            // 
            this.lblLastQuarterFormsCountName.AutoSize = true;
            this.lblLastQuarterFormsCountName.Location = new System.Drawing.Point(320, 22);
            this.lblLastQuarterFormsCountName.Name = "lblLastQuarterFormsCountName";
            this.lblLastQuarterFormsCountName.Text = "Количество форм";
            // 
            // lblLastQuarterFormsCount
            // 
            this.lblLastQuarterFormsCount.AutoSize = true;
            this.lblLastQuarterFormsCount.Location = new System.Drawing.Point(320, 43);
            this.lblLastQuarterFormsCount.Name = "lblLastQuarterFormsCount";
            this.lblLastQuarterFormsCount.Text = "";
            // 
            // lblLastQuarterPaymentSumName
            // 
            this.lblLastQuarterPaymentSumName.AutoSize = true;
            this.lblLastQuarterPaymentSumName.Location = new System.Drawing.Point(460, 22);
            this.lblLastQuarterPaymentSumName.Name = "lblLastQuarterPaymentSumName";
            this.lblLastQuarterPaymentSumName.Text = "Начислено выплат";
            // 
            // lblLastQuarterPaymentSum
            // 
            this.lblLastQuarterPaymentSum.AutoSize = true;
            this.lblLastQuarterPaymentSum.Location = new System.Drawing.Point(460, 43);
            this.lblLastQuarterPaymentSum.Name = "lblLastQuarterPaymentSum";
            this.lblLastQuarterPaymentSum.Text = "";
            // 
            // lblLastQuarterContributionSumName
            // 
            this.lblLastQuarterContributionSumName.AutoSize = true;
            this.lblLastQuarterContributionSumName.Location = new System.Drawing.Point(620, 22);
            this.lblLastQuarterContributionSumName.Name = "lblLastQuarterContributionSumName";
            this.lblLastQuarterContributionSumName.Text = "Начислено взносов";
            // 
            // lblLastQuarterContributionSum
            // 
            this.lblLastQuarterContributionSum.AutoSize = true;
            this.lblLastQuarterContributionSum.Location = new System.Drawing.Point(620, 43);
            this.lblLastQuarterContributionSum.Name = "lblLastQuarterContributionSum";
            this.lblLastQuarterContributionSum.Text = "";
            // 
            // lblLastQuarterContributionName
            // 
            this.lblLastQuarterContributionName.AutoSize = true;
            this.lblLastQuarterContributionName.Location = new System.Drawing.Point(780, 22);
            this.lblLastQuarterContributionName.Name = "lblLastQuarterContributionName";
            this.lblLastQuarterContributionName.Text = "Уплачено взносов";
            // 
            // lblLastQuarterContribution
            // 
            this.lblLastQuarterContribution.AutoSize = true;
            this.lblLastQuarterContribution.Location = new System.Drawing.Point(780, 43);
            this.lblLastQuarterContribution.Name = "lblLastQuarterContribution";
            this.lblLastQuarterContribution.Text = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1074, 780);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.grbLastQuarter);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.grbFilter);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(900, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ПУ-6";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.grbFilter.ResumeLayout(false);
            this.grbFilter.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPU6Forms)).EndInit();
            this.grbCurrentForm.ResumeLayout(false);
            this.panelCurrentFormLeft.ResumeLayout(false);
            this.panelCurrentForm.ResumeLayout(false);
            this.panelCurrentForm.PerformLayout();
            this.panelErrors.ResumeLayout(false);
            this.panelErrors.PerformLayout();
            this.grbLastQuarter.ResumeLayout(false);
            this.grbLastQuarter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem mnImport;
        private System.Windows.Forms.ToolStripMenuItem mnImportDataPackage;
        private System.Windows.Forms.ToolStripMenuItem mnImportReportFile;
        private System.Windows.Forms.ToolStripMenuItem mnDictionaries;
        private System.Windows.Forms.ToolStripMenuItem mnItmVellabexProf;
        private System.Windows.Forms.ToolStripMenuItem mnItmOkrb;
        private System.Windows.Forms.ToolStripMenuItem mnItmOKRBOfficialDoc2017;
        private System.Windows.Forms.ToolStripMenuItem mnItmProfDet;
        private System.Windows.Forms.ToolStripMenuItem mnItmSpecialMarks;
        private System.Windows.Forms.ToolStripMenuItem mnItmActivityTypes;
        private System.Windows.Forms.ToolStripMenuItem mnItmOrgStatus;
        private System.Windows.Forms.ToolStripMenuItem mnItmOrgSubType;
        private System.Windows.Forms.ToolStripMenuItem mnItmStatusHistory;
        private System.Windows.Forms.ToolStripMenuItem mnPersons;
        private System.Windows.Forms.ToolStripMenuItem mnSettings;
        private System.Windows.Forms.GroupBox grbFilter;
        private System.Windows.Forms.Label lblFilterLastName;
        private System.Windows.Forms.TextBox tbFilterLastName;
        private System.Windows.Forms.Label lblFilterEnsuranceNumber;
        private System.Windows.Forms.TextBox tbFilterEnsuranceNumber;
        private System.Windows.Forms.Label lblFilterActivityTypeCode;
        private System.Windows.Forms.TextBox tbFilterActivityTypeCode;
        private System.Windows.Forms.Label lblFilterTariff;
        private System.Windows.Forms.TextBox tbFilterTariff;
        private System.Windows.Forms.Label lblFilterFillDate;
        private System.Windows.Forms.DateTimePicker dtpFilterFillDate;
        private System.Windows.Forms.Label lblFilterQuarter;
        private System.Windows.Forms.ComboBox cbFilterQuarter;
        private System.Windows.Forms.Label lblFilterYear;
        private System.Windows.Forms.ComboBox cbFilterYear;
        private System.Windows.Forms.Label lblFilterPU6Type;
        private System.Windows.Forms.ComboBox cbFilterPU6Type;
        private System.Windows.Forms.Button btnFilter;
        private System.Windows.Forms.Button btnResetFilter;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnValidate;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnUnload;
        private System.Windows.Forms.Label lblCountShowedForms;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.DataGridView dgvPU6Forms;
        private System.Windows.Forms.DataGridViewCheckBoxColumn isCheckColumn;
        private System.Windows.Forms.DataGridViewImageColumn validStatusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pu6TypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn yearColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quarterColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn fillDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ensuranceNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lastNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn firstNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn middleNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn activityTypeCodeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn tariffColumn;
        private System.Windows.Forms.CheckBox chbCheckAll;
        private System.Windows.Forms.GroupBox grbCurrentForm;
        private VELLABEX.Nabivalka.PU6.Controls.PU6ChargeControl pu6ChargeControl;
        private System.Windows.Forms.Panel panelCurrentFormLeft;
        private System.Windows.Forms.Panel panelCurrentForm;
        private System.Windows.Forms.Panel panelErrors;
        private System.Windows.Forms.Label lblCurrentPerson;
        private System.Windows.Forms.TextBox tbCurrentEnsuranceNumber;
        private System.Windows.Forms.TextBox tbCurrentLastName;
        private System.Windows.Forms.TextBox tbCurrentFirstName;
        private System.Windows.Forms.TextBox tbCurrentMiddleName;
        private System.Windows.Forms.Label lblCurrentProfession;
        private System.Windows.Forms.TextBox tbCurrentProfession;
        private System.Windows.Forms.Label lblCurrentActivityTypeCode;
        private System.Windows.Forms.TextBox tbCurrentActivityTypeCode;
        private System.Windows.Forms.Label lblCurrentTariff;
        private System.Windows.Forms.TextBox tbCurrentTariff;
        private System.Windows.Forms.Label lblCurrentPhone;
        private System.Windows.Forms.TextBox tbCurrentPhone;
        private System.Windows.Forms.Label lblCurrentErrors;
        private System.Windows.Forms.TextBox tbCurrentErrors;
        private System.Windows.Forms.GroupBox grbLastQuarter;
        private System.Windows.Forms.Label lblLastQuarterYear;
        private System.Windows.Forms.ComboBox cbLastQuarterYear;
        private System.Windows.Forms.Label lblLastQuarterQuarter;
        private System.Windows.Forms.ComboBox cbLastQuarterQuarter;
        private System.Windows.Forms.Label lblLastQuarterTariff;
        private System.Windows.Forms.ComboBox cbLastQuarterTariff;
        private System.Windows.Forms.Label lblLastQuarterFormsCountName;
        private System.Windows.Forms.Label lblLastQuarterFormsCount;
        private System.Windows.Forms.Label lblLastQuarterPaymentSumName;
        private System.Windows.Forms.Label lblLastQuarterPaymentSum;
        private System.Windows.Forms.Label lblLastQuarterContributionSumName;
        private System.Windows.Forms.Label lblLastQuarterContributionSum;
        private System.Windows.Forms.Label lblLastQuarterContributionName;
        private System.Windows.Forms.Label lblLastQuarterContribution;
    }
}
