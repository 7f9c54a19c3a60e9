using VELLABEX.Nabivalka.PU6.ViewModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Controls
{
    partial class PU6ChargeControl
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;
        private Panel panel1;
        private DataGridView dgvAccruals;
        private Label label8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DigitTextBox tbContribution;
        private DigitColumn digitColumn1;
        private DataGridViewTextBoxColumn contributionSumColumn;
        private DigitColumn paymentsColumn;
        private DataGridViewTextBoxColumn monthColumn;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Метод поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            panel1 = new System.Windows.Forms.Panel();
            tbContribution = new DigitTextBox();
            label8 = new System.Windows.Forms.Label();
            dgvAccruals = new System.Windows.Forms.DataGridView();
            monthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            paymentsColumn = new DigitColumn();
            contributionSumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            digitColumn1 = new DigitColumn();
            dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvAccruals)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(tbContribution);
            panel1.Controls.Add(label8);
            panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel1.Location = new System.Drawing.Point(0, 228);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(624, 35);
            panel1.TabIndex = 0;
            // 
            // tbContribution
            // 
            tbContribution.Location = new System.Drawing.Point(304, 5);
            tbContribution.Name = "tbContribution";
            tbContribution.Size = new System.Drawing.Size(173, 20);
            tbContribution.TabIndex = 3100;
            tbContribution.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            tbContribution.Value = null;
            // 
            // label8
            // 
            label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(189, 8);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(109, 13);
            label8.TabIndex = 5;
            label8.Text = "ИТОГО УПЛАЧЕНО";
            // 
            // dgvAccruals
            // 
            dgvAccruals.AllowUserToAddRows = false;
            dgvAccruals.AllowUserToDeleteRows = false;
            dgvAccruals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvAccruals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { monthColumn, paymentsColumn, contributionSumColumn });
            dgvAccruals.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvAccruals.Location = new System.Drawing.Point(0, 0);
            dgvAccruals.Name = "dgvAccruals";
            dgvAccruals.RowHeadersVisible = false;
            dgvAccruals.Size = new System.Drawing.Size(624, 228);
            dgvAccruals.TabIndex = 30;
            // 
            // monthColumn
            // 
            monthColumn.DataPropertyName = "Month";
            monthColumn.HeaderText = "Месяц";
            monthColumn.Name = "monthColumn";
            monthColumn.ReadOnly = true;
            monthColumn.Width = 120;
            // 
            // paymentsColumn
            // 
            paymentsColumn.DataPropertyName = "PaymentSum";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.NullValue = null;
            paymentsColumn.DefaultCellStyle = dataGridViewCellStyle7;
            paymentsColumn.HeaderText = "Начислено (рублей) выплат";
            paymentsColumn.Name = "paymentsColumn";
            paymentsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            paymentsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            paymentsColumn.Width = 180;
            // 
            // contributionSumColumn
            // 
            contributionSumColumn.DataPropertyName = "ContributionSum";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N2";
            contributionSumColumn.DefaultCellStyle = dataGridViewCellStyle9;
            contributionSumColumn.HeaderText = "Начислено (рублей) взносов ";
            contributionSumColumn.Name = "contributionSumColumn";
            contributionSumColumn.ReadOnly = true;
            contributionSumColumn.Width = 180;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewTextBoxColumn1.DataPropertyName = "Month";
            dataGridViewTextBoxColumn1.HeaderText = "Месяц";
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            dataGridViewTextBoxColumn1.ReadOnly = true;
            dataGridViewTextBoxColumn1.Width = 120;
            // 
            // digitColumn1
            // 
            digitColumn1.DataPropertyName = "PaymentSum";
            dataGridViewCellStyle10.NullValue = null;
            digitColumn1.DefaultCellStyle = dataGridViewCellStyle10;
            digitColumn1.HeaderText = "Начислено (рублей) выплат";
            digitColumn1.Name = "digitColumn1";
            digitColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            digitColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            digitColumn1.Width = 180;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewTextBoxColumn3.DataPropertyName = "PaymentSum";
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle4;
            dataGridViewTextBoxColumn3.HeaderText = "Начислено (рублей) выплат, на которые начисляются взносы на профессиональное пенсионное страхование";
            dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            dataGridViewTextBoxColumn3.ReadOnly = true;
            dataGridViewTextBoxColumn3.Width = 180;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewTextBoxColumn4.DataPropertyName = "ContributionSum";
            dataGridViewTextBoxColumn4.HeaderText = "Начислено (рублей) взносов на профессиональное пенсионное страхование";
            dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            dataGridViewTextBoxColumn4.ReadOnly = true;
            dataGridViewTextBoxColumn4.Width = 180;
            // 
            // PU6ChargeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(dgvAccruals);
            this.Controls.Add(panel1);
            this.Name = "PU6ChargeControl";
            this.Size = new System.Drawing.Size(624, 263);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dgvAccruals)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
