/*
 * Keeps the cascading choices of a PU6 edit form consistent by listening to the view model's
 * PropertyChanged event. The chain runs quarter/year/form type, then profession, special mark,
 * activity type code and tariff, then periods and charges. A change at one level clears every
 * level below it, reloads the candidate list for the next level through the database interfaces
 * and picks the only candidate automatically when just one is left. Where such an assignment makes
 * the view model raise its own change event, control comes back into the same switch and the
 * cascade goes on down the chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.Model;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Has no state of its own beyond the injected lookups and the last period list, so every
    /// decision is read fresh from the view model each time an event arrives.
    /// </summary>
    public class AddPU6FormObserver
    {
        private readonly EditPU6ViewModel viewModel;
        private readonly IPU6ProfessionDB pu6ProfessionDB;
        private readonly IPU6SpecialMarkDB pu6SpecialMarkDB;
        private readonly IPU6ActivityTypeCodeDB pu6ActivityTypeDB;
        private readonly IPeriodDB periodDB;

        /// <summary>
        /// Holds the combined periods from the last tariff choice. The same list is handed to the
        /// view model as ActualPeriods.
        /// </summary>
        private List<Period> periods = new List<Period>();

        /// <summary>
        /// Builds the concrete database classes itself. The second constructor takes them as
        /// interfaces so that other implementations can be passed in.
        /// </summary>
        public AddPU6FormObserver(EditPU6ViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.pu6ProfessionDB = new PU6ProfessionDB();
            this.pu6SpecialMarkDB = new PU6SpecialMarkDB();
            this.pu6ActivityTypeDB = new PU6ActivityTypeCodeDB();
            this.periodDB = new PeriodDB();

            this.viewModel.PropertyChanged += viewModel_PropertyChanged;
        }

        public AddPU6FormObserver(EditPU6ViewModel viewModel,
            IPU6ProfessionDB pu6ProfessionDB,
            IPU6SpecialMarkDB pu6SpecialMarkDB,
            IPU6ActivityTypeCodeDB pu6ActivityTypeCodeDB,
            IPeriodDB periodDB)
        {
            this.viewModel = viewModel;
            this.pu6ProfessionDB = pu6ProfessionDB;
            this.pu6SpecialMarkDB = pu6SpecialMarkDB;
            this.pu6ActivityTypeDB = pu6ActivityTypeCodeDB;
            this.periodDB = periodDB;

            this.viewModel.PropertyChanged += viewModel_PropertyChanged;
        }

        /// <summary>
        /// Reacts only to the seven property names below; any other name is ignored. The string
        /// cases must match the names the view model raises.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A quarter change keeps the current profession if it is still offered and clears
                // the contribution. Unlike a year change, it leaves the activity periods and the
                // charges' sums in place.
                case "Quarter":
                    this.FillProfession();
                    this.viewModel.Contribution = null;
                    this.RefreshActivityTypeCodesAndTariffs();
                    break;
                // A year change also drops the activity periods, rebuilds the chosen codes and
                // blanks the paid contribution, contribution sum and payment sum of every charge
                // before the codes and tariffs are reloaded.
                case "Year":
                    this.FillProfession();
                    this.ClearActivityPeriod();
                    this.viewModel.FillChoosedActivityTypeCodes();
                    if (viewModel.Charges != null)
                    {
                        foreach (var charge in viewModel.Charges)
                        {
                            charge.PaidContribution = null;
                            charge.ContributionSum = null;
                            charge.PaymentSum = null;
                        }
                    }
                    this.viewModel.Contribution = null;
                    this.RefreshActivityTypeCodesAndTariffs();
                    break;
                case "PU6Type":
                    this.FillProfession();
                    this.viewModel.Contribution = null;
                    this.RefreshActivityTypeCodesAndTariffs();
                    break;
                // Each change from profession down starts by discarding the activity periods,
                // because they were stamped with the earlier choice.
                case "Profession":
                    this.ClearActivityPeriod();
                    this.FillSpecialMark();
                    break;
                case "SpecialMark":
                    this.ClearActivityPeriod();
                    this.FillActivityTypeCode();
                    break;
                case "ActivityTypeCode":
                    this.ClearActivityPeriod();
                    this.FillTariffs();
                    break;
                case "Tariff":
                    this.ClearActivityPeriod();
                    this.AfterTariffChosen();
                    break;
            }
        }

        /// <summary>
        /// With no profession chosen, it does a full reset instead. Otherwise it reloads the list
        /// and keeps the current profession only if an equal item is still in it. The hints are
        /// rebuilt from the data source even when the quarter, year or type guard fails, so they
        /// then mirror the list already shown.
        /// </summary>
        public void FillProfession()
        {
            if (viewModel.Profession == null)
            {
                this.FillProfessionWithDeletingOldProfession();
                return;
            }
            if (viewModel.Quarter > 0 && viewModel.Year > 0 && viewModel.PU6Type > PU6Type.Undefined)
            {
                List<PU6ProfessionModel> list;
                // Cancelling and debt types load a profession list that does not depend on
                // the quarter. Every other type is limited to professions in force between the
                // quarter's start and end dates.
                switch (viewModel.PU6Type)
                {
                    case PU6Type.CorrectDebitor:
                    case PU6Type.Cancel:
                    case PU6Type.InitialDebitor:
                    case PU6Type.AppointmentDebitor:
                        list = pu6ProfessionDB.GetActualProfessionForRejectionForm();
                        break;
                    default:
                        list = pu6ProfessionDB.GetActualProfession(viewModel.StartQuarterDateTime, viewModel.EndQuarterDateTime);
                        break;
                }

                // Matching uses the model's Equals, so a reloaded instance that compares equal
                // keeps the selection.
                bool professionIsValid = false;
                foreach (var pu6ProfessionModel in list)
                {
                    if (pu6ProfessionModel.Equals(viewModel.Profession))
                    {
                        professionIsValid = true;
                        break;
                    }
                }

                // The source is cleared before AddProfessions so that reloading does not stack a
                // second copy of the list.
                viewModel.ProfessionCodeDataSource.Clear();
                if (!professionIsValid)
                {
                    viewModel.Profession = null;
                }
                viewModel.AddProfessions(list);
            }
            viewModel.HintProfessions.Clear();
            foreach (var item in viewModel.ProfessionCodeDataSource)
            {
                viewModel.HintProfessions.Add(item.ToString());
            }
        }

        /// <summary>
        /// Clears the profession and its source first, then reloads by form type. Initial, correct
        /// and appointment forms are bounded by the quarter dates; the cancel and debtor forms are
        /// not. It always ends by emptying the special mark, activity code and tariff sources and
        /// selections, whatever the guard decided.
        /// </summary>
        public void FillProfessionWithDeletingOldProfession()
        {
            viewModel.ProfessionCodeDataSource.Clear();
            viewModel.Profession = null;
            if (viewModel.Quarter > 0 && viewModel.Year > 0 && viewModel.PU6Type > PU6Type.Undefined)
            {
                List<PU6ProfessionModel> list = null;
                switch (viewModel.PU6Type)
                {
                    case PU6Type.CorrectDebitor:
                    case PU6Type.Cancel:
                    case PU6Type.InitialDebitor:
                    case PU6Type.AppointmentDebitor:
                        list = pu6ProfessionDB.GetActualProfessionForRejectionForm();
                        break;
                    case PU6Type.Initial:
                    case PU6Type.Correct:
                    case PU6Type.Appointment:
                        list = pu6ProfessionDB.GetActualProfession(viewModel.StartQuarterDateTime, viewModel.EndQuarterDateTime);
                        break;
                }

                viewModel.UpdateProfessions(list);
            }

            viewModel.HintProfessions.Clear();
            foreach (var item in viewModel.ProfessionCodeDataSource)
            {
                viewModel.HintProfessions.Add(item.ToString());
            }

            viewModel.SpecialMarkDataSource.Clear();
            viewModel.ActivityTypeCodeDataSource.Clear();
            viewModel.TariffDataSource.Clear();
            viewModel.SpecialMark = null;
            viewModel.ActivityTypeCode = null;
            viewModel.Tariff = null;
        }

        /// <summary>
        /// Empties the marks and everything below them, then reloads the marks for the chosen
        /// profession using the same split between quarter-bounded and rejection-form queries.
        /// </summary>
        public void FillSpecialMark()
        {
            viewModel.SpecialMarkDataSource.Clear();
            viewModel.SpecialMark = null;
            if (viewModel.Profession != null) {
                List<PU6SpecialMarkModel> specialMarks = null;
                switch (viewModel.PU6Type)
                {
                    case PU6Type.Initial:
                    case PU6Type.Correct:
                    case PU6Type.Appointment:
                        specialMarks = pu6SpecialMarkDB.GetActualSpecialMark(viewModel.StartQuarterDateTime, viewModel.EndQuarterDateTime, viewModel.Profession);
                        break;
                    case PU6Type.CorrectDebitor:
                    case PU6Type.Cancel:
                    case PU6Type.InitialDebitor:
                    case PU6Type.AppointmentDebitor:
                        specialMarks = pu6SpecialMarkDB.GetActualSpecialMarkForRejectionForm(viewModel.Profession);
                        break;
                }

                viewModel.UpdateSpecialMarks(specialMarks);
            }

            viewModel.ActivityTypeCodeDataSource.Clear();
            viewModel.TariffDataSource.Clear();
            viewModel.ActivityTypeCode = null;
            viewModel.Tariff = null;

            // Only entries that carry a SpecialMark produce a tooltip hint, so the hint list can
            // be shorter than the source.
            viewModel.HintSpecialMarkCodes.Clear();
            foreach (var item in viewModel.SpecialMarkDataSource)
            {
                if (item.SpecialMark != null)
                {
                    viewModel.HintSpecialMarkCodes.Add(item.SpecialMark.GetToolTipText());
                }
            }

            // If exactly one mark fits the profession, for example a single row in the source, it
            // is selected at once and the user skips that step.
            if (viewModel.Profession != null && viewModel.SpecialMarkDataSource.Count == 1)
            {
                viewModel.SpecialMark = viewModel.SpecialMarkDataSource[0].SpecialMark;
            }
        }

        /// <summary>
        /// Resets the codes, tariffs and the error state of each activity period, reloads the codes
        /// and, as with marks, auto-selects a single code. It then revalidates the activities
        /// against the new choice.
        /// </summary>
        public void FillActivityTypeCode()
        {
            viewModel.ActivityTypeCodeDataSource.Clear();
            viewModel.TariffDataSource.Clear();
            viewModel.ActivityTypeCode = null;
            viewModel.Tariff = null;
            foreach (var activityPeriod in viewModel.ActivityPeriods)
            {
                activityPeriod.ClearError();
            }

            this.RefreshActivityTypeCodesAndTariffs();
            
            if (viewModel.SpecialMark != null && viewModel.ActivityTypeCodeDataSource.Count == 1)
            {
                viewModel.ActivityTypeCode = viewModel.ActivityTypeCodeDataSource[0].ActivityTypeCode;
            }
            viewModel.ValidateActivities();
        }

        /// <summary>
        /// Does nothing until a special mark is chosen. It replaces the stored code-and-tariff
        /// pairs with a fresh query result, then asks the view model to rebuild its code and tariff
        /// lists from them.
        /// </summary>
        private void RefreshActivityTypeCodesAndTariffs()
        {
            if (viewModel.SpecialMark != null)
            {
                List<ActivityTypeCode_Tariff> activityTypeCodes = null;
                switch (viewModel.PU6Type)
                {
                    case PU6Type.Initial:
                    case PU6Type.Correct:
                    case PU6Type.Appointment:
                        activityTypeCodes = pu6ActivityTypeDB.GetActivityTypeCodes(viewModel.StartQuarterDateTime, viewModel.EndQuarterDateTime, viewModel.Profession,
                            viewModel.SpecialMark);
                        break;
                    case PU6Type.CorrectDebitor:
                    case PU6Type.Cancel:
                    case PU6Type.InitialDebitor:
                    case PU6Type.AppointmentDebitor:
                        activityTypeCodes = pu6ActivityTypeDB.GetActivityTypeCodesForRejectionForm(viewModel.Profession,
                            viewModel.SpecialMark);
                        break;
                }

                viewModel.ActivityTypeCodes_Tariffs.Clear();
                viewModel.ActivityTypeCodes_Tariffs.AddRange(activityTypeCodes);
                viewModel.UpdateActivityTypeCodes();
                
                viewModel.UpdateTariffs();
                // Auto-selects the tariff only when a code is already set and exactly one tariff
                // is offered for it.
                if (viewModel.ActivityTypeCode != null && viewModel.TariffDataSource.Count == 1)
                {
                    viewModel.Tariff = viewModel.TariffDataSource[0].Tariff;
                }
            }
        }

        /// <summary>
        /// Clears the tariff first, so a new code never keeps a tariff that belonged to the old
        /// one.
        /// </summary>
        private void FillTariffs()
        {
            viewModel.Tariff = null;
            if (viewModel.ActivityTypeCode != null)
            {
                viewModel.UpdateTariffs();
                if (viewModel.ActivityTypeCode != null && viewModel.TariffDataSource.Count == 1)
                {
                    viewModel.Tariff = viewModel.TariffDataSource[0].Tariff;
                }
            }
            else
            {
                // With no code chosen, the chosen codes are emptied so that nothing tied to the
                // old code survives.
                viewModel.ChoosedActivityTypeCodes.Clear();
            }
        }

        /// <summary>
        /// Runs only in full when a tariff is set. That implies a profession and special mark were
        /// chosen earlier in the chain, which the dereferences below rely on. UpdateCharges runs in
        /// both cases.
        /// </summary>
        private void AfterTariffChosen()
        {
            if (viewModel.Tariff != null)
            {
                viewModel.FillChoosedActivityTypeCodes();
                ProfessionDTO profession = viewModel.Profession.Profession;
                // Looks up periods by code, tariff and the profession's identifying codes. A
                // missing first or second special mark is sent as BaseDTO.String_NullValue instead
                // of null.
                periods = periodDB.GetPeriods(
                    viewModel.ActivityTypeCode, viewModel.Tariff == null ? 0m : viewModel.Tariff.Tariff, profession.OKRBCode, profession.IsOKRBProfession,
                    profession.Subcode, viewModel.SpecialMark.SpecialMark1 == null ? BaseDTO.String_NullValue : viewModel.SpecialMark.SpecialMark1.SpecialMarkCode,
                    viewModel.SpecialMark.SpecialMark2 == null ? BaseDTO.String_NullValue : viewModel.SpecialMark.SpecialMark2.SpecialMarkCode,
                    profession.ComplexDoctorCode, profession.ProfessionDetailCode, profession.ProfessionDetailTypeCode);
                // The raw rows go through PeriodsCombiner.Combine and are made into a list before
                // being stored and published.
                periods = PeriodsCombiner.Combine(periods).ToList();
                viewModel.ActualPeriods = periods;

                // Stamps each activity period the view model holds with the chosen profession's
                // code and name and with the codes of both special marks, where they are present.
                foreach (var activity in viewModel.ActivityPeriods)
                {
                    if (viewModel.Profession != null)
                    {
                        activity.ProfessionCode = viewModel.Profession.ToProfessionCodeString();
                        activity.ProfessionName = viewModel.Profession.ToProfessionNameString();
                    }

                    if (viewModel.SpecialMark != null)
                    {
                        if (viewModel.SpecialMark.SpecialMark1 != null)
                        {
                            activity.SpecialMark1 = viewModel.SpecialMark.SpecialMark1.SpecialMarkCode;
                        }
                        if (viewModel.SpecialMark.SpecialMark2 != null)
                        {
                            activity.SpecialMark2 = viewModel.SpecialMark.SpecialMark2.SpecialMarkCode;
                        }
                    }
                }
            }
            viewModel.UpdateCharges();
        }

        /// <summary>
        /// Also empties the chosen activity type codes, because they are tied to the activity
        /// periods being removed.
        /// </summary>
        private void ClearActivityPeriod()
        {
            viewModel.ActivityPeriods.Clear();
            viewModel.ChoosedActivityTypeCodes.Clear();
        }
    }
}
