/*
 * Hosts the charges control as a formation step: Bind hands the view model to the base form and
 * then to the control, and wires the control's save signal to focus, while every activation
 * refreshes the control.
 */
using System;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Форма шага 3 - Начисления
    /// </summary>
    public partial class ChargeStepForm : FormationPU6StepForm
    {
        public ChargeStepForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Привязка ViewModel к представлению
        /// </summary>
        /// <param name="viewModel">Модель представления формирования ПУ-6 </param>
        public override void Bind(PU6ViewModel viewModel)
        {
            base.Bind(viewModel);
            pU6ChargeControl.Bind(viewModel);
            pU6ChargeControl.SelectSaveButton += pU6ChargeControl_SelectSaveButton;
        }

        private void pU6ChargeControl_SelectSaveButton(object sender, EventArgs e)
        {
            // btnNext is inherited from the base step form, not declared here.
            btnNext.Focus();
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            
            pU6ChargeControl.UpdateStatusCharges();
            // Runs after the status update on every activation, including each return to this
            // form.
            pU6ChargeControl.SelectFirstPaymentSum();
        }
    }
}
