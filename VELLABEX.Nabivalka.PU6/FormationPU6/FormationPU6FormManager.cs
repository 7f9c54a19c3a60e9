/*
 * Runs a two-step modal wizard that creates or edits one PU6 record: a common-information dialog,
 * then a charge dialog, both bound to one shared view model. The constructor prepares that view
 * model, building a fresh one with default values for Add or taking the caller's for Edit, and
 * attaches the data sources the steps use. Create shows the two dialogs in a loop, and the steps'
 * NextStep, BackStep and Cancel events come back to handlers here. Those handlers decide whether a
 * dialog closes and set the isClose flag that ends the loop. A successful second step validates
 * and saves the record, then reports the outcome through FinishCreatingForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Nabivalka.PU6.ViewModel;
using VELLABEX.Nabivalka.PU6.DAL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.BLL.ValidationRuleSet;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Passes the outcome of a finished wizard run to FinishCreatingForm subscribers: the saved
    /// record's id, Add or Edit, and whether validation passed.
    /// </summary>
    public class PU6ChangeEventArgs : EventArgs
    {
        public long PU6Id { get; set; }
        public ChangeType ChangeType { get; set; }
        public bool IsValid { get; set; }
        /// <summary>
        /// Null when validation passed; otherwise the validator's messages, each with its PU6Id set
        /// to the saved record's id.
        /// </summary>
        public List<RuleMessage> ErrorMessages { get; set; }
    }

    public class FormationPU6FormManager
    {
        public event PU6ChangeEventHandler FinishCreatingForm;

        private readonly EditPU6ViewModel viewModel;
        private readonly ChangeType changeType;
        /// <summary>
        /// Set by a confirmed cancel or a completed save; Create checks it before each dialog and
        /// leaves its loop once it is true.
        /// </summary>
        private  bool isClose = false;
        private readonly PU6SettingsDB pu6SettingsDB = new PU6SettingsDB();

        /// <summary>
        /// For Edit, pu6ViewModel must not be null; for Add it is ignored. Any other change type
        /// throws ArgumentException.
        /// </summary>
        public FormationPU6FormManager(ChangeType changeType, EditPU6ViewModel pu6ViewModel)
        {
            this.changeType = changeType;

            switch (changeType)
            {
                case ChangeType.Add:
                    var settings = pu6SettingsDB.GetSettings();

                    viewModel = new EditPU6ViewModel()
                    {
                        SpecialMarkDB = new PU6SpecialMarkDB(),
                        ProfessionCodeDB = new PU6ProfessionDB(),
                        ActivityTypeCodeDB = new PU6ActivityTypeCodeDB(),
                        PersonDB = new PersonDB(),
                        ClientPersonDB = new PersonDB()
                    };

                    new AddPU6FormObserver(viewModel);

                    // Built from today's year, month and day only, so FillDate carries no time of
                    // day.
                    viewModel.FillDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    
                    // Settings values fill in the defaults only when they are set. Zero or
                    // PU6Type.Undefined leaves the view model's own value in place.
                    if (settings != null)
                    {
                        // With DefaultYear 0, for example, Year keeps the value the new view model
                        // already has.
                        if (settings.DefaultYear > 0)
                            viewModel.Year = settings.DefaultYear;

                        if (settings.DefaultQuarter > 0)
                            viewModel.Quarter = settings.DefaultQuarter;

                        if (settings.DefaultPU6Type > PU6Type.Undefined)
                            viewModel.PU6Type = settings.DefaultPU6Type;
                    }                    
                    break;

                case ChangeType.Edit:
                    if (pu6ViewModel == null)
                        throw new ArgumentException("PU6ViewModel is null");

                    this.viewModel = pu6ViewModel;

                    // Edit reuses the caller's view model, so these assignments replace any data
                    // sources it already held.
                    this.viewModel.PersonDB = new PersonDB();
                    viewModel.SpecialMarkDB = new PU6SpecialMarkDB();
                    viewModel.ProfessionCodeDB = new PU6ProfessionDB();
                    viewModel.ActivityTypeCodeDB = new PU6ActivityTypeCodeDB();
                    viewModel.ClientPersonDB = new PersonDB();

                    new AddPU6FormObserver(viewModel);
                    break;

                default:                    
                    throw new ArgumentException("ChangeType");
            }
        }

        public void Create()
        {
            // Each pass shows step one, then step two. A step-two form that closes without setting
            // isClose falls through to the next pass, which reopens step one; only isClose ends
            // the loop.
            while (true)
            {
                if (isClose)
                    break;

                viewModel.ClearErrorsInChargeStep();

                var common = new CommonInformationStepForm()
                {
                    BackStepEnabled = false
                };
                
                common.NextStep += form_NextStep;
                common.BackStep += form_BackStep;
                common.Cancel += form_Cancel;
                common.Bind(viewModel);
                common.ShowDialog();
                // ShowDialog blocks until a handler closes the form, so isClose is up to date when
                // the check below runs.
                common.Dispose();

                // A cancel confirmed on step one skips step two entirely.
                if (isClose)
                    break;

                var charge = new ChargeStepForm()
                {
                    NextStepButtonText = "Cохранить"
                };

                charge.NextStep += form_NextStep;
                charge.BackStep += form_BackStep;
                charge.Cancel += form_Cancel;
                charge.Bind(viewModel);
                charge.ShowDialog();
                charge.Dispose();
            }            
        }

        /// <summary>
        /// Closes without setting isClose, so Create simply continues to the next dialog in its
        /// sequence.
        /// </summary>
        private void form_BackStep(object sender, EventArgs e)
        {
            ((Form)sender).Close();
        }

        private void form_NextStep(object sender, EventArgs e)
        {
            var stepForm = sender as FormationPU6StepForm;
            if (stepForm != null)
            {
                // Step one closes only when the view model allows moving on. Otherwise the form
                // stays open and shows its collected errors, or a generic message when it collects
                // none.
                if (stepForm is CommonInformationStepForm)//первый шаг формирования
                {
                    if (viewModel.CheckPosibilityGoToChargeStep())
                    {
                        stepForm.Close();
                    }
                    else
                    {
                        stepForm.UpdateErrors();
                        string error = stepForm.GetAllErrors();

                        if (string.IsNullOrEmpty(error))
                            error = "Введены неправильные данные.";

                        MessageBox.Show(error, "Ошибки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                if (stepForm is ChargeStepForm)//второй шаг формирования
                {
                    // Step one's check runs again together with the save check, because both steps
                    // edit the same view model.
                    if (viewModel.CheckPosibilityGoToChargeStep() && viewModel.CheckSave())
                    {
                        var payer = new PayerDB().GetPayer(int.MinValue);
                        
                        var pu6dto = viewModel.GetDTO();
                        pu6dto.Payer = payer;

                        var validationContext = new PU6ValidationContext(new SpecialMarkDB(), new ActivityTypeCodeDB(),
                                         new ProfessionDB(), new ProfessionDetailDB(), new VELLABEXRowDB(), new AverageSalaryDB(),
                                         new PersonDB(), new Version(3, 0));                       
                        
                        // The payer may be null; date checking is then off and the DTO carries a
                        // null Payer.
                        bool isCheckDates = payer != null && payer.IsCheckRegAndLiqDates;
                        PU6Validator validator = new PU6Validator(validationContext, new RuleSetNabivalka(isCheckDates));

                        // A failed validation does not stop the save. The record is still stored,
                        // and the event reports IsValid false together with the messages.
                        var success = true;
                        List<RuleMessage> errors = null;
                        
                        
                        if (!validator.Check(pu6dto))
                        {
                            success = false;
                            errors = validator.ErrorMessages;

                            MessageBox.Show(VELLABEX.Domain.PU6.BLL.ValidationLogFormatter.GetErrorTextForOnePU6(validator), 
                                "Ошибки", MessageBoxButtons.OK);
                        }
                                                 
                        pu6dto.ChangePU6TypeAccordingServer();

                        // SavePU6Form builds its own DTO from the view model, and the DTO it
                        // returns supplies the id used below.
                        var newPU6 = SavePU6Form(viewModel);
                        if (errors != null)
                            foreach (var error in errors)
                                error.PU6.PU6Id = newPU6.PU6Id;

                        OnFinishCreatingForm(new PU6ChangeEventArgs
                        {
                            PU6Id = newPU6.PU6Id,
                            ChangeType = this.changeType,
                            IsValid = success,
                            ErrorMessages = errors
                        });

                        // Set before closing, so when ShowDialog returns in Create the loop exits
                        // at its next isClose check.
                        isClose = true;

                        stepForm.Close();
                    }
                    else
                    {
                        // The form stays open so the user can correct the data shown by
                        // UpdateErrors.
                        stepForm.UpdateErrors();
                        MessageBox.Show("Введены неправильные данные.");
                    }
                }
            }
        }

        /// <summary>
        /// Only an OK answer sets isClose and closes the form; Cancel in the prompt leaves the
        /// current step open.
        /// </summary>
        private void form_Cancel(object sender, EventArgs e)
        {
            if (MessageBox.Show("Вы действительно хотите закрыть эту форму?",
                                "Внимание",
                                MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                isClose = true;
                ((Form)sender).Close();
            }
        }

        /// <summary>
        /// Returns the DTO that PU6DB.Save gives back; the caller takes the saved record's PU6Id
        /// from it.
        /// </summary>
        private PU6DTO SavePU6Form(PU6ViewModel pu6ViewModel)
        {
            var pu6dto = pu6ViewModel.GetDTO();

            var pu6db = new PU6DB();            
            return pu6db.Save(pu6dto);
        }

        /// <summary>
        /// Raises the event only when there are subscribers; being virtual, subclasses can change
        /// how it is raised.
        /// </summary>
        protected virtual void OnFinishCreatingForm(PU6ChangeEventArgs e)
        {
            if (FinishCreatingForm != null)
                FinishCreatingForm(this, e);
        }
    }
}
