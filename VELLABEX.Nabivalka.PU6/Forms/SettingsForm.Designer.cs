namespace VELLABEX.Nabivalka.PU6.Forms
{
    partial class SettingsForm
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
            this.lblChiefFIO = new System.Windows.Forms.Label();
            this.tbChiefFIO = new System.Windows.Forms.TextBox();
            this.lblPhone = new System.Windows.Forms.Label();
            this.tbPhone = new System.Windows.Forms.TextBox();
            this.lblYear = new System.Windows.Forms.Label();
            this.cbYear = new System.Windows.Forms.ComboBox();
            this.lblQuarter = new System.Windows.Forms.Label();
            this.cbQuarter = new System.Windows.Forms.ComboBox();
            this.lblPU6Type = new System.Windows.Forms.Label();
            this.cbPU6Type = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblChiefFIO
            // 
            this.lblChiefFIO.AutoSize = true;
            this.lblChiefFIO.Location = new System.Drawing.Point(12, 15);
            this.lblChiefFIO.Name = "lblChiefFIO";
            this.lblChiefFIO.Text = "ФИО руководителя";
            // 
            // tbChiefFIO
            // 
            this.tbChiefFIO.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tbChiefFIO.Location = new System.Drawing.Point(170, 12);
            this.tbChiefFIO.Name = "tbChiefFIO";
            this.tbChiefFIO.Size = new System.Drawing.Size(260, 20);
            this.tbChiefFIO.TabIndex = 0;
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(12, 44);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Text = "Телефон";
            // 
            // tbPhone
            // 
            this.tbPhone.Location = new System.Drawing.Point(170, 41);
            this.tbPhone.Name = "tbPhone";
            this.tbPhone.Size = new System.Drawing.Size(160, 20);
            this.tbPhone.TabIndex = 1;
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(12, 73);
            this.lblYear.Name = "lblYear";
            this.lblYear.Text = "Год по умолчанию";
            // 
            // cbYear
            // 
            this.cbYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbYear.Location = new System.Drawing.Point(170, 70);
            this.cbYear.Name = "cbYear";
            this.cbYear.Size = new System.Drawing.Size(80, 21);
            this.cbYear.TabIndex = 2;
            // 
            // lblQuarter
            // 
            this.lblQuarter.AutoSize = true;
            this.lblQuarter.Location = new System.Drawing.Point(12, 102);
            this.lblQuarter.Name = "lblQuarter";
            this.lblQuarter.Text = "Квартал по умолчанию";
            // 
            // cbQuarter
            // 
            this.cbQuarter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQuarter.Location = new System.Drawing.Point(170, 99);
            this.cbQuarter.Name = "cbQuarter";
            this.cbQuarter.Size = new System.Drawing.Size(100, 21);
            this.cbQuarter.TabIndex = 3;
            // 
            // lblPU6Type
            // 
            this.lblPU6Type.AutoSize = true;
            this.lblPU6Type.Location = new System.Drawing.Point(12, 131);
            this.lblPU6Type.Name = "lblPU6Type";
            this.lblPU6Type.Text = "Тип формы по умолчанию";
            // 
            // cbPU6Type
            // 
            this.cbPU6Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPU6Type.Location = new System.Drawing.Point(170, 128);
            this.cbPU6Type.Name = "cbPU6Type";
            this.cbPU6Type.Size = new System.Drawing.Size(260, 21);
            this.cbPU6Type.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(224, 168);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Сохранить";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(330, 168);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(460, 205);
            this.Controls.Add(this.lblChiefFIO);
            this.Controls.Add(this.tbChiefFIO);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.tbPhone);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.cbYear);
            this.Controls.Add(this.lblQuarter);
            this.Controls.Add(this.cbQuarter);
            this.Controls.Add(this.lblPU6Type);
            this.Controls.Add(this.cbPU6Type);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройки";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblChiefFIO;
        private System.Windows.Forms.TextBox tbChiefFIO;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox tbPhone;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.ComboBox cbYear;
        private System.Windows.Forms.Label lblQuarter;
        private System.Windows.Forms.ComboBox cbQuarter;
        private System.Windows.Forms.Label lblPU6Type;
        private System.Windows.Forms.ComboBox cbPU6Type;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errorProvider;
    }
}
