using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Форма шага 1 - Общие сведения
    /// </summary>
    public partial class CommonInformationStepForm : FormationPU6StepForm
    {
        public override void Bind(PU6ViewModel viewModel)
        {
            base.Bind(viewModel);
        }
    }
}
