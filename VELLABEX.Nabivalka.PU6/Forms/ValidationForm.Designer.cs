namespace VELLABEX.Nabivalka.PU6.Forms
{
    partial class ValidationForm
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
            this.lblTotalCaption = new System.Windows.Forms.Label();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblDoneCaption = new System.Windows.Forms.Label();
            this.lblDone = new System.Windows.Forms.Label();
            this.lblErrorsCaption = new System.Windows.Forms.Label();
            this.lblErrors = new System.Windows.Forms.Label();
            this.pbStatusPack = new System.Windows.Forms.PictureBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblErrorsText = new System.Windows.Forms.Label();
            this.tbErrors = new System.Windows.Forms.TextBox();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatusPack)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTotalCaption
            // 
            this.lblTotalCaption.AutoSize = true;
            this.lblTotalCaption.Location = new System.Drawing.Point(12, 12);
            this.lblTotalCaption.Name = "lblTotalCaption";
            this.lblTotalCaption.Size = new System.Drawing.Size(70, 13);
            this.lblTotalCaption.TabIndex = 0;
            this.lblTotalCaption.Text = "Всего форм:";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(110, 12);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(13, 13);
            this.lblTotal.TabIndex = 1;
            this.lblTotal.Text = "0";
            // 
            // lblDoneCaption
            // 
            this.lblDoneCaption.AutoSize = true;
            this.lblDoneCaption.Location = new System.Drawing.Point(12, 32);
            this.lblDoneCaption.Name = "lblDoneCaption";
            this.lblDoneCaption.Size = new System.Drawing.Size(68, 13);
            this.lblDoneCaption.TabIndex = 2;
            this.lblDoneCaption.Text = "Проверено:";
            // 
            // lblDone
            // 
            this.lblDone.AutoSize = true;
            this.lblDone.Location = new System.Drawing.Point(110, 32);
            this.lblDone.Name = "lblDone";
            this.lblDone.Size = new System.Drawing.Size(13, 13);
            this.lblDone.TabIndex = 3;
            this.lblDone.Text = "0";
            // 
            // lblErrorsCaption
            // 
            this.lblErrorsCaption.AutoSize = true;
            this.lblErrorsCaption.Location = new System.Drawing.Point(12, 52);
            this.lblErrorsCaption.Name = "lblErrorsCaption";
            this.lblErrorsCaption.Size = new System.Drawing.Size(72, 13);
            this.lblErrorsCaption.TabIndex = 4;
            this.lblErrorsCaption.Text = "С ошибками:";
            // 
            // lblErrors
            // 
            this.lblErrors.AutoSize = true;
            this.lblErrors.Location = new System.Drawing.Point(110, 52);
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Size = new System.Drawing.Size(13, 13);
            this.lblErrors.TabIndex = 5;
            this.lblErrors.Text = "0";
            // 
            // pbStatusPack
            // 
            this.pbStatusPack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbStatusPack.Location = new System.Drawing.Point(524, 12);
            this.pbStatusPack.Name = "pbStatusPack";
            this.pbStatusPack.Size = new System.Drawing.Size(48, 48);
            this.pbStatusPack.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbStatusPack.TabIndex = 6;
            this.pbStatusPack.TabStop = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 74);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(560, 20);
            this.progressBar.TabIndex = 7;
            // 
            // lblErrorsText
            // 
            this.lblErrorsText.AutoSize = true;
            this.lblErrorsText.Location = new System.Drawing.Point(12, 104);
            this.lblErrorsText.Name = "lblErrorsText";
            this.lblErrorsText.Size = new System.Drawing.Size(129, 13);
            this.lblErrorsText.TabIndex = 8;
            this.lblErrorsText.Text = "Сообщения об ошибках:";
            // 
            // tbErrors
            // 
            this.tbErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbErrors.BackColor = System.Drawing.SystemColors.Window;
            this.tbErrors.Location = new System.Drawing.Point(12, 122);
            this.tbErrors.Multiline = true;
            this.tbErrors.Name = "tbErrors";
            this.tbErrors.ReadOnly = true;
            this.tbErrors.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbErrors.Size = new System.Drawing.Size(560, 256);
            this.tbErrors.TabIndex = 12;
            this.tbErrors.WordWrap = false;
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Location = new System.Drawing.Point(260, 390);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(100, 23);
            this.btnStart.TabIndex = 9;
            this.btnStart.Text = "Начать";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.Location = new System.Drawing.Point(366, 390);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 23);
            this.btnPrint.TabIndex = 10;
            this.btnPrint.Text = "Печать";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(472, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ValidationForm
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 425);
            this.Controls.Add(this.lblTotalCaption);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblDoneCaption);
            this.Controls.Add(this.lblDone);
            this.Controls.Add(this.lblErrorsCaption);
            this.Controls.Add(this.lblErrors);
            this.Controls.Add(this.pbStatusPack);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblErrorsText);
            this.Controls.Add(this.tbErrors);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 300);
            this.Name = "ValidationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ValidationForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ValidationForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pbStatusPack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTotalCaption;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblDoneCaption;
        private System.Windows.Forms.Label lblDone;
        private System.Windows.Forms.Label lblErrorsCaption;
        private System.Windows.Forms.Label lblErrors;
        private System.Windows.Forms.PictureBox pbStatusPack;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblErrorsText;
        private System.Windows.Forms.TextBox tbErrors;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
    }
}
