namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    partial class ChargeStepForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChargeStepForm));
            this.pU6ChargeControl = new VELLABEX.Nabivalka.PU6.Controls.PU6ChargeControl();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainPanel.SuspendLayout();
            this.panelSteps.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.pU6ChargeControl);
            this.mainPanel.Size = new System.Drawing.Size(518, 439);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(101, 12);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(212, 12);
            // 
            // panelSteps
            // 
            this.panelSteps.Location = new System.Drawing.Point(0, 439);
            this.panelSteps.Size = new System.Drawing.Size(518, 47);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(321, 12);
            // 
            // pU6ChargeControl
            // 
            this.pU6ChargeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pU6ChargeControl.Location = new System.Drawing.Point(0, 0);
            this.pU6ChargeControl.Name = "pU6ChargeControl";
            this.pU6ChargeControl.Size = new System.Drawing.Size(518, 439);
            this.pU6ChargeControl.TabIndex = 0;
            // 
            // ChargeStepForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 486);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChargeStepForm";
            this.Text = "Начисления";
            this.mainPanel.ResumeLayout(false);
            this.panelSteps.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private VELLABEX.Nabivalka.PU6.Controls.PU6ChargeControl pU6ChargeControl;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
