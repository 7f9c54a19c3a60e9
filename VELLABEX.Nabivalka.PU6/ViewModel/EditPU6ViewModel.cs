/*
 * View model for editing one PU-6 form: the insured person, profession, special mark, activity
 * type code, tariff, periods of activity and monthly charges. The copying constructor reloads the
 * reference lists for the form type and quarter, restores the earlier choices where they still
 * exist, and loads the profession's actual periods. From then on, handlers on its own
 * PropertyChanged and on the ActivityPeriods and Charges lists recompute the quarter range, the
 * person lookup, the extra-indicator totals, the contribution reset and the access flags as the
 * user edits. ValidateActivities rebuilds a per-row error map and pushes it onto the rows.
 * CheckPosibilityGoToChargeStep gates the move to the charge step. There a month mask built from
 * the period dates decides which charge rows are editable, and the last charge row holds the
 * totals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.Base;
using VELLABEX.Nabivalka.PU6.Model;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class EditPU6ViewModel : PU6ViewModel
    {
        /// <summary>
        /// Maps an activity type code to a byte that is cast to Extra2Type. It decides which extra
        /// indicators (2.1 and 2.2) a period of activity carries and how they are totalled and
        /// checked.
        /// </summary>
        private static readonly Dictionary<string, byte> dictionaryRuleForExtra2;
        /// <summary>
        /// Maps a group key code to the list of codes belonging to that group. It turns a stored
        /// code back into its key in the constructor, lists the codes a row may take, and widens
        /// tariff matching in UpdateTariffs.
        /// </summary>
        private static readonly Dictionary<string, List<string>> dictionaryRuleForChooseActivity;
        private static readonly Dictionary<string, List<string>> dictionaryCompatibleActivities;
        /// <summary>
        /// Codes for which AddActivityPeriod presets Extra1 and Extra2 of a new row to 0, except on
        /// the cancel and debtor form types.
        /// </summary>
        private static readonly List<string> listActivityTypeCodeWithFillExtraToZero;
        /// <summary>
        /// CheckPerson looks a number up only when it is exactly this long. A longer number adds an
        /// error; a shorter one just clears the name fields.
        /// </summary>
        private const int EnsuranceNumLength = 14;

        /// <summary>
        /// Возможность сохранения формы ПУ-6
        /// </summary>
        private bool saveEnabled;
        /// <summary>
        /// Like every access flag in this class, the setter raises PropertyChanged only when the
        /// value really changes. UpdateStateModel can therefore reassign flags on every edit
        /// without re-notifying bindings that are already up to date.
        /// </summary>
        public bool SaveEnabled
        {
            get { return saveEnabled; }
            set
            {
                if (SaveEnabled != value)
                {
                    saveEnabled = value;
                    NotifyPropertyChanged("SaveEnabled");
                }
            }
        }

        /// <summary>
        /// Доступ к редактированию полей
        /// </summary>
        private bool quarterAccess;
        public bool QuarterAccess
        {
            get { return quarterAccess; }
            set
            {
                if (QuarterAccess != value)
                {
                    quarterAccess = value;
                    NotifyPropertyChanged("QuarterAccess");
                }
            }
        }
        /// <summary>
        /// The year, form type, fill date, insured number and name flags are switched on in
        /// Initialize, and this class never switches them off again.
        /// </summary>
        private bool yearAccess;
        public bool YearAccess
        {
            get { return yearAccess; }
            set
            {
                if (YearAccess != value)
                {
                    yearAccess = value;
                    NotifyPropertyChanged("YearAccess");
                }
            }
        }

        private bool typeFormAccess;
        public bool TypeFormAccess
        {
            get { return typeFormAccess; }
            set
            {
                if (TypeFormAccess != value)
                {
                    typeFormAccess = value;
                    NotifyPropertyChanged("TypeFormAccess");
                }
            }
        }

        private bool fillDateAccess;
        public bool FillDateAccess
        {
            get { return fillDateAccess; }
            set
            {
                if (FillDateAccess != value)
                {
                    fillDateAccess = value;
                    NotifyPropertyChanged("FillDateAccess");
                }
            }
        }

        private bool ensuranceNumberAccess;
        public bool EnsuranceNumberAccess
        {
            get { return ensuranceNumberAccess; }
            set
            {
                if (EnsuranceNumberAccess != value)
                {
                    ensuranceNumberAccess = value;
                    NotifyPropertyChanged("EnsuranceNumberAccess");
                }
            }
        }

        private bool lastNameAccess;
        public bool LastNameAccess
        {
            get { return lastNameAccess; }
            set
            {
                if (LastNameAccess != value)
                {
                    lastNameAccess = value;
                    NotifyPropertyChanged("LastNameAccess");
                }
            }
        }

        private bool firstNameAccess;
        public bool FirstNameAccess
        {
            get { return firstNameAccess; }
            set
            {
                if (FirstNameAccess != value)
                {
                    firstNameAccess = value;
                    NotifyPropertyChanged("FirstNameAccess");
                }
            }
        }

        private bool middleNameAccess;
        public bool MiddleNameAccess
        {
            get { return middleNameAccess; }
            set
            {
                if (MiddleNameAccess != value)
                {
                    middleNameAccess = value;
                    NotifyPropertyChanged("MiddleNameAccess");
                }
            }
        }

        private bool professionCodeAccess;
        /// <summary>
        /// Switching this off also closes the three stages that depend on a profession: special
        /// mark, activity type and periods. TariffAccess is not touched here and is settled by
        /// UpdateStateModel.
        /// </summary>
        public bool ProfessionCodeAccess
        {
            get { return professionCodeAccess; }
            set
            {
                if (ProfessionCodeAccess != value)
                {
                    professionCodeAccess = value;
                    NotifyPropertyChanged("ProfessionCodeAccess");
                    if (!ProfessionCodeAccess)
                    {
                        SpecialMarkAccess = false;
                        ActivityTypeCodeAccess = false;
                        ActivityPeriodAccess = false;
                    }
                }
            }
        }

        private bool specialMarkAccess;
        public bool SpecialMarkAccess
        {
            get { return specialMarkAccess; }
            set
            {
                if (SpecialMarkAccess != value)
                {
                    specialMarkAccess = value;
                    NotifyPropertyChanged("SpecialMarkAccess");
                }
            } 
        }

        private bool activityTypeCodeAccess;
        public bool ActivityTypeCodeAccess
        {
            get { return activityTypeCodeAccess; }
            set
            {
                if (ActivityTypeCodeAccess != value)
                {
                    activityTypeCodeAccess = value;
                    NotifyPropertyChanged("ActivityTypeCodeAccess");
                }
            }
        }

        private bool tariffAccess;
        public bool TariffAccess
        {
            get { return tariffAccess; }
            set
            {
                if (TariffAccess != value)
                {
                    tariffAccess = value;
                    NotifyPropertyChanged("TariffAccess");
                }
            }
        }

        /// <summary>
        /// The extra-indicator kind for the current activity type code. SetExtra2Access sets it,
        /// and both UpdateExtra2Information and ValidateExtra2 branch on it.
        /// </summary>
        private Extra2Type Extra2TypeForm { get; set; }

        /// <summary>
        /// Both extra fields start open. SetExtra2Access narrows them once an activity type code is
        /// known.
        /// </summary>
        private bool extra21Access = true;
        public bool Extra21Access
        {
            get { return extra21Access; }
            set
            {
                if (Extra21Access != value)
                {
                    extra21Access = value;
                    NotifyPropertyChanged("Extra21Access");
                }
            }
        }

        private bool extra22Access = true;
        public bool Extra22Access
        {
            get { return extra22Access; }
            set
            {
                if (Extra22Access != value)
                {
                    extra22Access = value;
                    NotifyPropertyChanged("Extra22Access");
                }
            }
        }

        private bool activityPeriodAccess;
        public bool ActivityPeriodAccess
        {
            get { return activityPeriodAccess; }
            set
            {
                if (value != activityPeriodAccess)
                {
                    activityPeriodAccess = value;
                    NotifyPropertyChanged("ActivityPeriodAccess");
                }
            }
        }

        private bool contributionAccess;
        /// <summary>
        /// CheckFillContribution sets this flag: closed for the cancel form, open for the six other
        /// listed form types.
        /// </summary>
        public bool ContributionAccess
        {
            get { return contributionAccess; }
            set
            {
                if (value != contributionAccess)
                {
                    contributionAccess = value;
                    NotifyPropertyChanged("ContributionAccess");                        
                }
            }
        }

        /// <summary>
        /// Подсказки
        /// </summary>
        private List<string> hintProfessions = new List<string>();
        /// <summary>
        /// Filled in the copying constructor with the text of each entry in
        /// ProfessionCodeDataSource. The setter swaps the list without raising any change event.
        /// </summary>
        public List<string> HintProfessions
        {
            get { return this.hintProfessions; }
            set { this.hintProfessions = value; }
        }

        private List<string> hintSpecialMarkCodes = new List<string>();
        /// <summary>
        /// Tooltip texts of the special mark entries, skipping entries whose SpecialMark is null.
        /// </summary>
        public List<string> HintSpecialMarkCodes
        {
            get { return this.hintSpecialMarkCodes; }
            set { this.hintSpecialMarkCodes = value; }
        }
        
        /// <summary>
        /// Per-row error map: for each period row, column name to message, where an empty column
        /// name means a row-level error. ValidateActivities clears and refills it, and
        /// ShowErrorInActivityPeriods copies it onto the rows. Repeated errors for the same column
        /// are kept as one text joined by new lines.
        /// </summary>
        private readonly Dictionary<ActivityPeriodViewModel, Dictionary<string, string>> activityPeriodsDictError = new Dictionary<ActivityPeriodViewModel, Dictionary<string, string>>();
       
        /// <summary>
        /// Loads the rule tables once per type. Every instance reads them, and this class itself
        /// never modifies them.
        /// </summary>
        static EditPU6ViewModel()
        {
            dictionaryRuleForExtra2 = new Dictionary<string, byte>();
            dictionaryRuleForChooseActivity = new Dictionary<string, List<string>>();
            dictionaryCompatibleActivities = new Dictionary<string, List<string>>();
            listActivityTypeCodeWithFillExtraToZero = new List<string>();
            // The rule tables come from ActivityTypeCodes, so whatever those properties return is
            // what all the lookups in this class use.
            dictionaryRuleForExtra2 = ActivityTypeCodes.DictionaryRuleForExtra2;
            dictionaryRuleForChooseActivity = ActivityTypeCodes.DictionaryRuleForChooseActivity;
            dictionaryCompatibleActivities = ActivityTypeCodes.DictionaryCompatibleActivities;
            listActivityTypeCodeWithFillExtraToZero.Add("ЛЕТСОСТ144");
            listActivityTypeCodeWithFillExtraToZero.Add("ЛЕТСОСТ240");
            listActivityTypeCodeWithFillExtraToZero.Add("БОРТОПЕР20");
            listActivityTypeCodeWithFillExtraToZero.Add("БОРТОПЕР12");
            listActivityTypeCodeWithFillExtraToZero.Add("ВОДОЛАЗ");
            listActivityTypeCodeWithFillExtraToZero.Add("БОРТПРОВ");
            listActivityTypeCodeWithFillExtraToZero.Add("ИНСПЕКТИР");
        }

        /// <summary>
        /// Only wires the handlers and the default phone. The quarter range, person check and
        /// reference lists are left to the caller.
        /// </summary>
        public EditPU6ViewModel()
        {
            Initialize();
        }

        /// <summary>
        /// One slot per charge row, indexed in step with Charges. GetMaskChargesEnabled refreshes
        /// it, and Charges_ListChanged reads it to know whether an edited row belongs to a month
        /// that has activity.
        /// </summary>
        private readonly byte[] maskChargeEnabled = new byte[13];

        /// <summary>
        /// The order matters. The base copy comes first, and the handlers attached in Initialize do
        /// not see changes made during it. The quarter range must exist before the reference
        /// queries below, and the person check plus the Extra2 kind must be known before the access
        /// flags and extra totals are computed at the end.
        /// </summary>
        public EditPU6ViewModel(PU6ViewModel pu6ViewModel)
            : base(pu6ViewModel)
        {
            Initialize();
            
            FillQuarterDateTime();
                        
            CheckPerson();
            SetExtra2Access();

            // Remember the current choices before the data sources are rebuilt. Refilling the
            // sources creates new entries, so these choices are found again by matching their
            // fields.
            PU6ProfessionModel lastProfession = Profession;
            PU6SpecialMarkModel lastSpecialmark = SpecialMark;
            string lastActivityTypeCode = ActivityTypeCode;
            TariffViewModel lastTariff = Tariff;

            if (this.ProfessionCodeDataSource.Count > 0)
            {
                this.ProfessionCodeDataSource.RemoveAt(0);
            }
            if (this.SpecialMarkDataSource.Count > 0)
            {
                this.SpecialMarkDataSource.RemoveAt(0);
            }
            if (this.ActivityTypeCodeDataSource.Count > 0)
            {
                this.ActivityTypeCodeDataSource.RemoveAt(0);
            }
            
            List<PU6ProfessionModel> currentProfessionModels = null;
            List<PU6SpecialMarkModel> currentSpecialMarkModels = null;
            List<ActivityTypeCode_Tariff> currentActivityType_Tariffs = null;
            PU6ProfessionModel currentProfession;                       
            PU6SpecialMarkModel currentSpecialmark;


            // Regular forms load the professions, special marks and code–tariff pairs valid within
            // the quarter range. Cancel and debtor forms use the rejection-form queries, which
            // take no dates.
            switch (this.PU6Type)
            {
                case PU6Type.Initial:
                case PU6Type.Correct:
                case PU6Type.Appointment:
                    currentProfessionModels = this.ProfessionCodeDB.GetActualProfession(StartQuarterDateTime, EndQuarterDateTime);
                    currentSpecialMarkModels = SpecialMarkDB.GetActualSpecialMark(this.StartQuarterDateTime, this.EndQuarterDateTime, Profession);
                    currentActivityType_Tariffs = ActivityTypeCodeDB.GetActivityTypeCodes(StartQuarterDateTime, EndQuarterDateTime, Profession, SpecialMark);
                    break;
                case PU6Type.Cancel:
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    currentProfessionModels = this.ProfessionCodeDB.GetActualProfessionForRejectionForm();
                    currentSpecialMarkModels = SpecialMarkDB.GetActualSpecialMarkForRejectionForm(Profession);
                    currentActivityType_Tariffs = ActivityTypeCodeDB.GetActivityTypeCodesForRejectionForm(Profession, SpecialMark);

                    break;
            }


            ActivityTypeCodes_Tariffs.Clear();
            ActivityTypeCodes_Tariffs.AddRange(currentActivityType_Tariffs);

            // A profession matches only when every identifying field is equal, including the
            // complex doctor code. The detail counts as equal when both sides have none, or when
            // both have one with the same ProfessionDetailID.
            currentProfession = currentProfessionModels.Find( (current) => current.Profession.IsOKRBProfession == lastProfession.Profession.IsOKRBProfession &&
                                current.Profession.OKRBCode == lastProfession.Profession.OKRBCode && current.Profession.ProfessionID == lastProfession.Profession.ProfessionID &&
                            current.Profession.Subcode == lastProfession.Profession.Subcode && current.Profession.ProfessionDetailCode == lastProfession.Profession.ProfessionDetailCode 
                            && (current.Profession.ProfessionDetail == null && lastProfession.Profession.ProfessionDetail == null || current.Profession.ProfessionDetail != null && 
                             lastProfession.Profession.ProfessionDetail != null && current.Profession.ProfessionDetail.ProfessionDetailID == lastProfession.Profession.ProfessionDetail.ProfessionDetailID)
                            && current.Profession.ComplexDoctorCode == lastProfession.Profession.ComplexDoctorCode );
            
            // Each of the two marks must be equal by Equals, or both must be null.
            currentSpecialmark = currentSpecialMarkModels.Find((current) => (current.SpecialMark1 != null ? current.SpecialMark1.Equals(lastSpecialmark.SpecialMark1) : current.SpecialMark1 == lastSpecialmark.SpecialMark1) 
                && (current.SpecialMark2 != null ? current.SpecialMark2.Equals(lastSpecialmark.SpecialMark2) : current.SpecialMark2 == lastSpecialmark.SpecialMark2));

            // Replace the stored code with the key of the first rule group (in dictionary
            // enumeration order) whose list contains it, so the pair search below finds the
            // group's entry. "ЛЕТСОСТ144" is kept as itself even when a group lists it. A code
            // found in no group is left unchanged.
            string activTypeCode = null;
            foreach (KeyValuePair<string, List<string>> kvp in dictionaryRuleForChooseActivity)
            {
                if (kvp.Value.Contains(lastActivityTypeCode))
                {
                    activTypeCode = kvp.Key;
                    if (lastActivityTypeCode == "ЛЕТСОСТ144")
                    {
                        activTypeCode = "ЛЕТСОСТ144";
                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (activTypeCode != null)
            {
                lastActivityTypeCode = activTypeCode;
            }
            // A pair matches when its code equals the code just resolved, or when its own rule
            // group contains that code, and its tariff equals the previous tariff.
            ActivityTypeCode_Tariff foundActivityType_Tariff = currentActivityType_Tariffs.Find((current) => (current.ActivityTypeCode == lastActivityTypeCode ||
                (dictionaryRuleForChooseActivity.ContainsKey(current.ActivityTypeCode) && dictionaryRuleForChooseActivity[current.ActivityTypeCode].Contains(lastActivityTypeCode))) && current.Tariff == lastTariff.Tariff);

            UpdateProfessions(currentProfessionModels);
            this.Profession = currentProfession;

            UpdateSpecialMarks(currentSpecialMarkModels);
            // A special mark is restored only if the profession was found again. Otherwise the
            // choice stays empty.
            this.SpecialMark = (currentProfession == null || currentSpecialmark == null) ? null : currentSpecialmark;

            UpdateActivityTypeCodes();
            UpdateTariffs();

            // The code and tariff are restored only when profession, mark and pair were all found
            // again. The tariff object is taken from the rebuilt TariffDataSource, not from the
            // found pair.
            this.ActivityTypeCode = (currentProfession == null || currentSpecialmark == null || foundActivityType_Tariff == null ) ? null : foundActivityType_Tariff.ActivityTypeCode;
            this.Tariff = (currentProfession == null || currentSpecialmark == null || foundActivityType_Tariff == null) ? null : this.TariffDataSource.First(t => t.Tariff.Tariff == foundActivityType_Tariff.Tariff).Tariff;

            // Without a code, the periods no longer have a valid context. Clearing them raises a
            // Reset on the list, and ActivityPeriods_ListChanged then clears Contribution.
            if (ActivityTypeCode == null)
            {
                this.Tariff = null;
                this.ActivityPeriods.Clear();
            }

            HintSpecialMarkCodes.Clear();
            foreach (SpecialMarkViewModel s in this.SpecialMarkDataSource)
            {
                if (s.SpecialMark != null)
                {
                    HintSpecialMarkCodes.Add(s.SpecialMark.GetToolTipText());
                }
            }
            HintProfessions.Clear();
            foreach (ProfessionViewModel p in ProfessionCodeDataSource)
            {
                HintProfessions.Add(p.ToString());
            }
            FillChoosedActivityTypeCodes();
            // All selection stages are opened at once when editing an existing form, regardless of
            // the ladder in UpdateStateModel. The chained assignment sets ActivityPeriodAccess
            // first and ProfessionCodeAccess last.
            ProfessionCodeAccess = SpecialMarkAccess = ActivityTypeCodeAccess = TariffAccess = ActivityPeriodAccess = true;

            UpdateExtra2Information();

            // The actual periods can only be queried once profession and mark are chosen. Missing
            // marks are sent as BaseDTO.String_NullValue and a missing tariff as zero. If this
            // block is skipped, ActualPeriods stays as it was, and the date checks skip the
            // comparison with actual periods when it is null.
            if (this.Profession != null && this.Profession.Profession != null && this.SpecialMark != null)
            {

                ProfessionDTO pr = this.Profession.Profession;

                List<Period> actualPeriods = new PeriodDB().GetPeriods(this.ActivityTypeCode, this.Tariff == null ? decimal.Zero : this.Tariff.Tariff,
                    pr.OKRBCode, pr.IsOKRBProfession, pr.Subcode, this.SpecialMark.SpecialMark1 == null ? BaseDTO.String_NullValue : this.SpecialMark.SpecialMark1.SpecialMarkCode,
                    this.SpecialMark.SpecialMark2 == null ? BaseDTO.String_NullValue : this.SpecialMark.SpecialMark2.SpecialMarkCode, pr.ComplexDoctorCode,
                    pr.ProfessionDetailCode, pr.ProfessionDetailTypeCode);

                // Overlapping or adjacent periods are merged by PeriodsCombiner, so that a row can
                // be checked against a single containing period.
                actualPeriods = PeriodsCombiner.Combine(actualPeriods).ToList();

                this.ActualPeriods = actualPeriods;
            }

        }
        
        /// <summary>
        /// Clearing the list raises its Reset event, which resets Contribution and the access
        /// ladder through ActivityPeriods_ListChanged.
        /// </summary>
        private void DeleteActivityPeriods()
        {

            if (ActivityPeriods != null)
            {
                ActivityPeriods.Clear();
            }


        }

        /// <summary>
        /// Phone is filled from the stored settings before the handlers are attached, so that
        /// assignment does not go through EditPU6ViewModel_PropertyChanged. CheckPhone at the end
        /// then validates it explicitly. The header fields open and the selection stages close;
        /// ActivityPeriodAccess is left as it was.
        /// </summary>
        private void Initialize()
        {
            if (string.IsNullOrEmpty(Phone))
            {
                var pu6BizService = new PU6SettingsDB();
                this.Phone = pu6BizService.GetPhone();
            }

            FillDateAccess = EnsuranceNumberAccess = TypeFormAccess 
                = YearAccess = QuarterAccess = MiddleNameAccess 
                = LastNameAccess = FirstNameAccess = true;
            ActivityTypeCodeAccess = SpecialMarkAccess =  ProfessionCodeAccess =
            TariffAccess = false;
            this.ActivityPeriods.ListChanged += ActivityPeriods_ListChanged;
            this.Charges.ListChanged += Charges_ListChanged;
            this.PropertyChanged += EditPU6ViewModel_PropertyChanged;
            CheckPhone();
        }

        /// <summary>
        /// Requires Profession and SpecialMark to be chosen, since both are read without null
        /// checks. The new row copies the profession code and name plus both special mark codes. It
        /// takes the activity code only when exactly one code is choosable; otherwise the user
        /// picks one.
        /// </summary>
        public void AddActivityPeriod()
        {
            ActivityPeriods.AddNew();
            var lastActivityPeriod = ActivityPeriods[ActivityPeriods.Count - 1];
            lastActivityPeriod.ProfessionCode = Profession.ToProfessionCodeString();
            lastActivityPeriod.ProfessionName = Profession.ToProfessionNameString();
            if (ChoosedActivityTypeCodes.Count == 1)
            {
                lastActivityPeriod.ActivityTypeCode = ChoosedActivityTypeCodes[0].ActivityTypeCode;
            }
            if (SpecialMark.SpecialMark1 != null)
            {
                lastActivityPeriod.SpecialMark1 = SpecialMark.SpecialMark1.SpecialMarkCode;
            }
            if (SpecialMark.SpecialMark2 != null)
            {
                lastActivityPeriod.SpecialMark2 = SpecialMark.SpecialMark2.SpecialMarkCode;
            }

            // Only the Initial, Correct and Appointment types (or an undefined type) get the zero
            // preset. For the cancel and debtor types, Extra1 and Extra2 are left untouched.
            if (listActivityTypeCodeWithFillExtraToZero.Contains(ActivityTypeCode)
                // если отмена,то ничего не делаем с EXTRA1 и EXTRA2
                && (this.PU6Type != Domain.PU6.DTO.PU6Type.Cancel && 
                this.PU6Type != Domain.PU6.DTO.PU6Type.InitialDebitor && 
                this.PU6Type != Domain.PU6.DTO.PU6Type.AppointmentDebitor && 
                this.PU6Type != Domain.PU6.DTO.PU6Type.CorrectDebitor))
            {
                lastActivityPeriod.Extra1 = 0;
                lastActivityPeriod.Extra2 = 0;

            }
            

            // Validating right away shows the new row's missing fields at once. The row-added
            // event has already cleared Contribution by this point.
            ValidateActivities();
        }

        /// <summary>
        /// Rebuilds the codes a period row may take from the chosen code: the whole rule group if
        /// the code is a group key, otherwise the code alone. An empty choice leaves the previous
        /// list in place instead of clearing it.
        /// </summary>
        public void FillChoosedActivityTypeCodes()
        {

            string selectedActivityTypeCode = ActivityTypeCode;
            if (!string.IsNullOrEmpty(selectedActivityTypeCode))
            {
                List<string> listActivityTypeCodes = GetCompatibleActivityTypeCodes(selectedActivityTypeCode);
                ChoosedActivityTypeCodes.Clear();
                foreach (string s in listActivityTypeCodes)
                {
                    ChoosedActivityTypeCodes.Add(new ActivityTypeCodeViewModel(s));
                }
            }
        }

        /// <summary>
        /// Walks Charges and the month mask with one shared index, so Charges is expected to hold
        /// no more rows than the 13 mask slots. A row whose month has no period is locked and both
        /// its sums are cleared. A month with activity becomes editable.
        /// </summary>
        public void UpdateStatusCharges()
        {

            byte[] maskchargesStatus = GetMaskChargesEnabled();
            int index = 0;
            foreach (ChargeViewModel ch in Charges)
            {
                if (maskchargesStatus[index] != 0)
                {
                    ch.IsEdit = true;
                }
                else
                {
                    ch.IsEdit = false;
                    ch.ContributionSum = ch.PaymentSum = null;

                }
                index++;
            }
        }

        /// <summary>
        /// Marks every month touched by a period with both dates set. For example, a period from
        /// mid February to mid March sets slots 1 and 2 (months 2 and 3, zero-based). Periods with
        /// a missing date are ignored, and the cancel form gets an all-zero mask. The result is
        /// also copied into maskChargeEnabled for the change handler.
        /// </summary>
        private byte[] GetMaskChargesEnabled()
        {
            byte[] mask = new byte[13];
            if (this.PU6Type != PU6Type.Cancel)
            {
                foreach (ActivityPeriodViewModel ac in ActivityPeriods)
                {
                    if (ac.DateFrom.HasValue)
                    {
                        if (ac.DateTo.HasValue)
                        {
                            int start = ac.DateFrom.Value.Month;
                            int end = ac.DateTo.Value.Month;
                            for (int j = start; j <= end; j++)
                            {
                                mask[j - 1] = 1;
                            }
                        }
                    }
                }
            }
            for (int u = 0; u < mask.Length; u++)
            {
                this.maskChargeEnabled[u] = mask[u];
            }
            return mask;

        }

        /// <summary>
        /// Сохранить платежи
        /// </summary>
        public void UpdateCharges()
        {
            decimal paymentSumCur = 0, contributionCur = 0;
            bool nullPaymentSum = true;
            for (int i = 0; i < Charges.Count - 1; i++)
            {
                ChargeViewModel ch = Charges[i];
                ch.Tariff = Tariff == null || BaseDTO.IsNullValue(Tariff.Tariff) 
                    ? 0 
                    : Tariff.Tariff;
                if (ch.PaymentSum != null)
                {
                    nullPaymentSum = false;
                }
                paymentSumCur += ch.PaymentSum ?? 0;
                contributionCur += ch.ContributionSum ?? 0;
            }
            // Both totals are null when no row has a payment sum, even if some contribution sums
            // are filled. Payment-less rows therefore never produce a contribution total.
            PaymentSum = Charges[Charges.Count - 1].PaymentSum = nullPaymentSum ? null : (decimal?)paymentSumCur;
            ContributionSum = Charges[Charges.Count - 1].ContributionSum = nullPaymentSum ? null : (decimal?)contributionCur;
        }

        /// <summary>
        /// For months with activity, a row where both sums are empty gets 0 in both. A row with
        /// only one of the two filled is left as it is, and so are rows for months without
        /// activity.
        /// </summary>
        public void SetZeroContributionInCharges()
        {
            byte[] mask = GetMaskChargesEnabled();
            int counter = 0;
            foreach (ChargeViewModel charge in Charges)
            {
                if (mask[counter] != 0)
                {
                    if (charge.ContributionSum == null)
                    {
                        if (charge.PaymentSum == null)
                        {
                            charge.PaymentSum = 0;
                            charge.ContributionSum = 0;
                        }
                    }
                }
                counter++;
            }
        }

        /// <summary>
        /// Recomputes the form-level totals of the extra indicators from all period rows. None and
        /// Passenger kinds have no totals.
        /// </summary>
        public void UpdateExtra2Information()
        {

            switch (Extra2TypeForm)
            {
                case Extra2Type.None:
                case Extra2Type.Passenger:
                    {
                        this.Extra21Sum = null;
                        this.Extra22Sum = null;
                        break;
                    }
                // Hours and minutes are added separately and then carried. For example, rows of 3
                // h 50 min and 1 h 25 min give 4 h 75 min, which becomes 5 h 15 min. A zero total
                // shows as empty rather than 0.
                case Extra2Type.FullTime:
                    {
                        int hours = 0, minutes = 0;

                        foreach (ActivityPeriodViewModel activityPeriodModel in this.ActivityPeriods)
                        {
                            hours += activityPeriodModel.Extra1 ?? 0;
                            minutes += activityPeriodModel.Extra2 ?? 0;
                        }

                        hours += minutes / 60;
                        minutes = minutes % 60;
                        if (hours != 0 || minutes != 0)
                        {
                            this.Extra21Sum = hours;
                            this.Extra22Sum = minutes;
                        }
                        else
                        {
                            this.Extra21Sum = default(decimal?);
                            this.Extra22Sum = default(decimal?);
                        }
                        break;
                    }
                // Only Extra1 is added up. A sum of zero shows as empty, and Extra22Sum is always
                // empty for this kind.
                case Extra2Type.Simple:
                    {
                        int amount = 0;
                        foreach (ActivityPeriodViewModel activityPeriodModel in this.ActivityPeriods)
                        {
                            amount += activityPeriodModel.Extra1 ?? 0;
                        }
                        if (amount != 0)
                        {
                            this.Extra21Sum = amount;
                            this.Extra22Sum = null;
                        }
                        else
                        {
                            this.Extra21Sum = null;
                            this.Extra22Sum = null;
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// Reacts to this object's own property changes. Names not listed return early and skip the
        /// access ladder; "Tariff" does nothing itself but still reaches UpdateStateModel.
        /// </summary>
        void EditPU6ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Year":
                case "Quarter":
                    this.FillQuarterDateTime();
                    ValidateActivities();
                    break;
                // Cancel and debtor forms may carry no period dates, so their rows are dropped.
                // Regular forms revalidate existing rows only when a code is chosen. In both cases
                // Contribution is cleared, and the extra indicator access is redone for the new
                // type.
                case "PU6Type":
                    if (this.PU6Type == PU6Type.Cancel || this.PU6Type == PU6Type.InitialDebitor || this.PU6Type == PU6Type.AppointmentDebitor || this.PU6Type == PU6Type.CorrectDebitor)
                    {
                        this.DeleteActivityPeriods();
                        this.Contribution = default(decimal?);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(this.ActivityTypeCode))
                        {
                            this.ValidateActivities();
                        }
                        this.Contribution = default(decimal?);
                    }
                    SetExtra2Access();
                    break;
                case "Phone":
                    CheckPhone();
                    break;
                case "EnsuranceNumber":
                    CheckPerson();
                    break;
                case "ActivityTypeCode":
                    SetExtra2Access();
                    break;
                case "Contribution":
                    this.CheckFillContribution();
                    break;
                case "Tariff":
                    {
                        break;
                    }
                default:
                    return;
            }
            UpdateStateModel();
        }

        /// <summary>
        /// The start is always 1 January of Year, not the first day of the quarter, so the range
        /// runs from the start of the year to the end of the chosen quarter. For quarter 3 the end
        /// is 1 January plus 9 months minus one day, the last day of September. Year or quarter 0
        /// sets both ends to DateTime.MinValue, and any entered date then fails the range checks.
        /// </summary>
        private void FillQuarterDateTime()
        {
            if (this.Year > 0 && this.Quarter > 0)
            {
                DateTime startQuarterDateTime = new DateTime(Year, 1, 1);
                DateTime endQuarterDateTime = new DateTime(Year, 1, 1);
                endQuarterDateTime = endQuarterDateTime.AddMonths(3 * Quarter);
                endQuarterDateTime = endQuarterDateTime.AddDays(-1);
                this.StartQuarterDateTime = startQuarterDateTime;
                this.EndQuarterDateTime = endQuarterDateTime;
            }
            else
            {
                StartQuarterDateTime = EndQuarterDateTime = DateTime.MinValue;
            }
        }
        /// <summary>
        /// Set true only after a successful journal lookup in CheckPerson. It gates the access
        /// ladder and the move to the charge step.
        /// </summary>
        private bool isRightPerson = false;

        public DateTime StartQuarterDateTime { get; set; }
        public DateTime EndQuarterDateTime { get; set; }

        private bool IsRightPerson
        {
            get { return isRightPerson; }
        }

        /// <summary>
        /// Periods in which the chosen profession combination is valid, already merged. The date
        /// validators require each row to fit inside one of them.
        /// </summary>
        public List<Period> ActualPeriods { get; set; }

        /// <summary>
        /// Looks up the insured person in the journal and, on success, overwrites the number and
        /// names with the stored values. A null number does nothing at all, and the flag is reset
        /// before every attempt.
        /// </summary>
        public void CheckPerson()
        {
            isRightPerson = false;

            if (EnsuranceNumber != null)
            {
                if (EnsuranceNumber.Length == EnsuranceNumLength)
                {
                    string ensNumL;
                    string ensL = EnsuranceNumber;
                    // The number is converted to Latin and the names to Cyrillic before lookup. If
                    // the Latin conversion gives an empty result, the number is used as typed.
                    ensNumL = VELLABEX.Domain.PU6.BLL.LanguageConverter.GetLatinString(EnsuranceNumber);
                    string lastNameL = VELLABEX.Domain.PU6.BLL.LanguageConverter.GetCyrillicString(LastName);
                    string middleNameL = LanguageConverter.GetCyrillicString(MiddleName);
                    string firstNameL = VELLABEX.Domain.PU6.BLL.LanguageConverter.GetCyrillicString(FirstName);

                    if (!string.IsNullOrEmpty(ensNumL))
                    {
                        ensL = ensNumL;
                    }

                    if (!string.IsNullOrEmpty(ensL))
                    {
                        PersonDTO person = null;

                        // Если дополнительно не заполнять ФИО, то ищем просто по ЕЛС в JZL,Если не заполнили только имя
                        //Фамилия или ОТЧЕСТВО, то тоже ищем не по всем полям,если заполнины все поля, то ищем по всем.
                        if (string.IsNullOrEmpty(lastNameL) && string.IsNullOrEmpty(middleNameL) && string.IsNullOrEmpty(firstNameL))
                        {
                            person = PersonDB.GetPersonByEnsuranceNumber(ensL);
                        }

                        else
                        {
                            person = ClientPersonDB.GetPerson(ensL, lastNameL, string.IsNullOrEmpty(firstNameL) ? null : firstNameL[0].ToString(), string.IsNullOrEmpty(middleNameL) ? null : middleNameL[0].ToString());
                        }

                        if (person != null)
                        {
                            PersonId = person.PersonId;
                            EnsuranceNumber = person.EnsuranceNumber;
                            FirstName = person.FirstName;
                            LastName = person.LastName;
                            MiddleName = person.MiddleName;
                            isRightPerson = true;

                        }
                        else
                        {
                            AddError("EnsuranceNumber", @"Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ.");
                        }

                    }
                    else
                    {
                        MiddleName = LastName = FirstName = string.Empty;
                        AddError("EnsuranceNumber", @"Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ.");
                    }
                }
                else
                {
                    MiddleName = LastName = FirstName = string.Empty;
                }
                // A number longer than the fixed length also gets the error. A shorter one neither
                // adds nor removes it, so an earlier message can remain.
                if (EnsuranceNumber.Length > EnsuranceNumLength)
                {
                    AddError("EnsuranceNumber", @"Страховой номер в журнале ЗЛ не найден. Добавьте сначала его журнал ЗЛ");
                }

                if (IsRightPerson)
                {
                    RemoveError("EnsuranceNumber");
                }


            }
        }

        /// <summary>
        /// Keeps the "Phone" error in step with IsValidPhone.
        /// </summary>
        private void CheckPhone()
        {
            if (IsValidPhone())
            {
                RemoveError("Phone");
            }
            else
            {
                AddError("Phone", @"Неверный формат номера телефона.");
            }
        }
        /// <summary>
        /// Содержит ли контрол номер телефона
        /// </summary>
        protected bool IsValidPhone()
        {
            // An empty phone is invalid before the format check runs.
            return !string.IsNullOrEmpty(this.Phone) && PhoneNumberValidator.Check(this.Phone);
        }

        /// <summary>
        /// Gate for moving to the charge step. Phone, person and activity checks all run even after
        /// one fails, so every error is shown together. The person check may query the journal
        /// again and overwrite the names. The contribution check runs only when everything else
        /// passed and does not affect the result.
        /// </summary>
        public bool CheckPosibilityGoToChargeStep()
        {
            bool isValid = true;
            ClearErrorsInChargeStep();
            CheckPhone();
            CheckPerson();

            if (!IsRightPerson || ActivityTypeCode == null)
            {
                isValid = false;
            }
            if (!ValidateActivities())
            {
                isValid = false;
            }
            if (!IsValidPhone())
            {
                isValid = false;
            }
            if (isValid)
            {
                CheckFillContribution();
            }

            return isValid;
        }

        public bool CheckSave()
        {
            return true;
        }
        /// <summary>
        /// проверка заполнения поля Итоца Уплачено
        /// 
        /// если отмена,то оно должно быть null,  если не отмена, то  должно быть не null
        /// </summary>
        /// <returns></returns>
        private bool CheckFillContribution()
        {
            bool isValid = true;
            switch (this.PU6Type)
            {
                case PU6Type.Cancel:
                    this.Contribution = null;
                    this.ContributionAccess = false;
                    if (this.Contribution != null)
                    {

                        AddError("Contribution", "Итого уплачено должно быть пустым.");
                        isValid = false;
                    }
                    else
                    {
                        RemoveError("Contribution");
                    }
                    break;
                case PU6Type.Initial:
                case PU6Type.Correct:
                case PU6Type.Appointment:
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    this.ContributionAccess = true;
                    if (this.Contribution == null)
                    {


                        AddError("Contribution", "Итого уплачено должно быть заполнено.");
                        isValid = false;
                    }
                    else
                    {
                        RemoveError("Contribution");
                    }
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Opens the selection stages as a ladder: header and found person, then profession,
        /// special mark, activity code, tariff and periods. Each stage opens only if the one before
        /// it is filled, and stops at the first gap. Changing an earlier choice therefore closes
        /// everything after it.
        /// </summary>
        private void UpdateStateModel()
        {
            if (this.Year == 0 || this.Quarter == 0 || this.PU6Type == PU6Type.Undefined || string.IsNullOrEmpty(this.FillDate.ToString(CultureInfo.InvariantCulture)) || !this.IsRightPerson)
            {
                this.ProfessionCodeAccess = false;
                this.SpecialMarkAccess = false;
                this.ActivityTypeCodeAccess = false;
                this.TariffAccess = false;
                this.ActivityPeriodAccess = false;
                return;
            }
            this.ProfessionCodeAccess = true;
            if (this.Profession == null)
            {

                this.SpecialMarkAccess = false;
                this.ActivityTypeCodeAccess = false;
                this.TariffAccess = false;
                this.ActivityPeriodAccess = false;
                return;
            }
            this.SpecialMarkAccess = true;
            if (this.SpecialMark == null)
            {
                this.ActivityTypeCodeAccess = false;
                this.TariffAccess = false;
                this.ActivityPeriodAccess = false;
                return;
            }
            ActivityTypeCodeAccess = true;
            // Without a code the tariff stage closes, but the method still goes on to the tariff
            // check below.
            if (this.ActivityTypeCode == null)
            {
                this.TariffAccess = false;
                this.ActivityPeriodAccess = false;
            }
            else
            {
                this.TariffAccess = true;
            }
            if (this.Tariff == null)
            {
                this.ActivityPeriodAccess = false;
                return;
            }
            ActivityPeriodAccess = true;
        }

        /// <summary>
        /// Replaces the profession entries; AddProfessions below appends without clearing.
        /// </summary>
        public void UpdateProfessions(List<PU6ProfessionModel> pu6ProfessionModels)
        {
            ProfessionCodeDataSource.Clear();
            foreach (PU6ProfessionModel professionModel in pu6ProfessionModels)
            {
                var professionCodeViewModel = new ProfessionViewModel { Profession = professionModel };
                ProfessionCodeDataSource.Add(professionCodeViewModel);
            }
        }

        public void AddProfessions(List<PU6ProfessionModel> pu6ProfessionModels)
        {
            foreach (PU6ProfessionModel professionModel in pu6ProfessionModels)
            {
                var professionCodeViewModel = new ProfessionViewModel { Profession = professionModel };
                ProfessionCodeDataSource.Add(professionCodeViewModel);
            }
        }

        public void UpdateSpecialMarks(List<PU6SpecialMarkModel> pu6SpecialMarkModels)
        {
            SpecialMarkDataSource.Clear();
            foreach (PU6SpecialMarkModel specialMarkModel in pu6SpecialMarkModels)
            {
                var specialMarkViewModel = new SpecialMarkViewModel { SpecialMark = specialMarkModel };
                SpecialMarkDataSource.Add(specialMarkViewModel);
            }
        }

        /// <summary>
        /// One entry per distinct code found in the loaded code–tariff pairs.
        /// </summary>
        public void UpdateActivityTypeCodes()
        {
            ActivityTypeCodeDataSource.Clear();
            foreach (string s in ActivityTypeCodes_Tariffs.Select(a => a.ActivityTypeCode).Distinct())
            {
                ActivityTypeCodeDataSource.Add(new ActivityTypeCodeViewModel(s));
            }


        }

        /// <summary>
        /// Uses the tariffs of pairs whose code equals the chosen code, or whose rule group
        /// contains it. For example, when the chosen code belongs to the group of key K, the
        /// tariffs of the pairs stored under K are offered. Duplicate tariffs appear once.
        /// </summary>
        public void UpdateTariffs()
        {
            TariffDataSource.Clear();
            foreach (decimal dec in ActivityTypeCodes_Tariffs.Where(a => (a.ActivityTypeCode == ActivityTypeCode) || (dictionaryRuleForChooseActivity.ContainsKey(a.ActivityTypeCode) && dictionaryRuleForChooseActivity[a.ActivityTypeCode].Contains(ActivityTypeCode))).Select(a => a.Tariff).Distinct())
            {
                TariffDataSource.Add(new TariffViewModelWrap(dec));
            }
        }

        /// <summary>
        /// When a payment of a month with activity is edited, a cleared value becomes 0 and the
        /// entered Contribution total is reset. Whatever the change was, the row totals are
        /// recomputed afterwards.
        /// </summary>
        void Charges_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.NewIndex >= 0)
                {
                    if (e.PropertyDescriptor.Name == "PaymentSum")
                    {
                        if (!Charges[e.NewIndex].PaymentSum.HasValue && maskChargeEnabled[e.NewIndex] != 0)
                        {
                            Charges[e.NewIndex].PaymentSum = 0;
                        }
                        if (maskChargeEnabled[e.NewIndex] != 0)
                        {
                            this.Contribution = default(decimal?);
                        }
                    }
                }
            }

            UpdateCharges();
        }



        /// <summary>
        /// Date edits make the entered Contribution stale, and Extra1 or Extra2 edits change the
        /// totals. Any property edit revalidates all rows, because overlap and same-code rules
        /// depend on the other rows too. Adding, removing or resetting rows also clears
        /// Contribution, and the access ladder is refreshed in every case.
        /// </summary>
        void ActivityPeriods_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.PropertyDescriptor != null)
                {
                    switch (e.PropertyDescriptor.Name)
                    {
                        case "DateTo":
                        case "DateFrom":
                            this.Contribution = default(decimal?);
                            break;
                        case "Extra1":
                        case "Extra2":
                            this.UpdateExtra2Information();
                            break;
                    }
                    ValidateActivities();

                }
            }

            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
            {
                this.Contribution = default(decimal?);
            }

            UpdateStateModel();
        }

        /// <summary>
        /// Sets the extra-indicator kind and opens or closes the two extra fields. When no code is
        /// chosen, nothing changes, so the previous kind and flags stay.
        /// </summary>
        private void SetExtra2Access()
        {
            string atc = ActivityTypeCode;
            if (atc != null)
            {
                // The cancel form never has extra fields open, whatever the kind.
                if (PU6Type == PU6Type.Cancel)
                {
                    Extra21Access = false;
                    Extra22Access = false;
                }


                if (dictionaryRuleForExtra2.ContainsKey(atc))
                {
                    Extra2Type t = (Extra2Type)dictionaryRuleForExtra2[atc];
                    Extra2TypeForm = t;
                    // For the cancel form only the kind is stored, and the flags closed just above
                    // stay closed.
                    if (PU6Type != PU6Type.Cancel)
                    {

                   
                    switch (t)
                    {
                        case Extra2Type.None:
                            {
                                Extra21Access = false;
                                Extra22Access = false;
                                break;
                            }
                        case Extra2Type.FullTime:
                            {
                                // Full-time and simple indicators are closed for the three
                                // debt types, and open otherwise.
                                if (PU6Type != PU6Type.CorrectDebitor && PU6Type != PU6Type.AppointmentDebitor && PU6Type != PU6Type.InitialDebitor)
                                {
                                    Extra21Access = Extra22Access = true;
                                }
                                else
                                {
                                    Extra21Access = Extra22Access = false;
                                }
                                break;
                            }

                        // Passenger opens only 2.1, and does so for the debtor types too, unlike
                        // FullTime and Simple.
                        case Extra2Type.Passenger:
                            {
                                Extra21Access = true;
                                Extra22Access = false;
                                break;
                            }
                        case Extra2Type.Simple:
                            {
                                if (PU6Type != PU6Type.CorrectDebitor && PU6Type != PU6Type.AppointmentDebitor && PU6Type != PU6Type.InitialDebitor)
                                {
                                    Extra21Access = true;
                                    Extra22Access = false;
                                }
                                else
                                {
                                    Extra21Access = Extra22Access = false;
                                }
                                break;
                            }
                    }
                }
            }
            else
            {
                // A code absent from the rule table has no extra indicators (see GetExtra2Type).
                Extra2TypeForm = Extra2Type.None;
                Extra21Access = Extra22Access = false;
            }
        }
        }

        /// <summary>
        /// Rows are cleared first, so a row that became valid loses its old messages. Then each
        /// entry of the error map is re-added on its row.
        /// </summary>
        private void ShowErrorInActivityPeriods()
        {
            foreach (ActivityPeriodViewModel activityPeriod in ActivityPeriods)
            {

                activityPeriod.ClearError();
            }

            foreach (KeyValuePair<ActivityPeriodViewModel, Dictionary<string, string>> kvp in activityPeriodsDictError)
            {
                foreach (KeyValuePair<string, string> kvpSecond in kvp.Value)
                {
                    kvp.Key.AddError(kvpSecond.Key, kvpSecond.Value);
                }
            }
        }

        /// <summary>
        /// Clears the map first, so only errors from this run remain. All four checks run even
        /// after one fails, so every row collects all its messages before they are pushed to the
        /// rows.
        /// </summary>
        public bool ValidateActivities()
        {
            activityPeriodsDictError.Clear();
            bool valid = true;

            if (!ValidateActivityPeriodsCount())
            {
                valid = false;
            }

            if (!ValidateActivityPeriodsDates())
            {
                valid = false;
            }
            if (!ValidateActivityTypeCode())
            {
                valid = false;
            }
            if (!ValidateExtra2())
            {
                valid = false;
            }

            ShowErrorInActivityPeriods();

            return valid;

        }

        /// <summary>
        /// The quarter range is refreshed first so that a changed Year or Quarter applies. The
        /// &amp;= operator still calls the check for every row after a failure.
        /// </summary>
        private bool ValidateActivityPeriodsDates()
        {
            this.FillQuarterDateTime();
            bool valid = true;

            foreach (ActivityPeriodViewModel activityPeriod in ActivityPeriods)
            {
                valid &= AreValidActivityPeriodDates(activityPeriod);
            }

            return valid;
        }
        /// <summary>
        /// Regular forms accept any number of rows, including none. Cancel and debtor forms need
        /// exactly one. With zero rows they are invalid, but there is no row to hold a message. An
        /// undefined type is invalid without any message.
        /// </summary>
        private bool ValidateActivityPeriodsCount()
        {
            bool valid = false;
            switch (this.PU6Type)
            {
                case PU6Type.Initial:
                case PU6Type.Correct:
                case PU6Type.Appointment:
                    valid = true;
                    break;
                case PU6Type.Cancel:
                    if (ActivityPeriods.Count == 1)
                    {
                        valid = true;
                    }
                    if (!valid)
                    {
                        foreach (ActivityPeriodViewModel activityPeriod in ActivityPeriods)
                        {
                            this.AddErrorInActivityPeriodsDictionary(activityPeriod, "", "В отменяющей форме может быть только одна запись о стаже.");
                        }
                    }
                    break;
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    if (ActivityPeriods.Count == 1)
                    {
                        valid = true;
                    }
                    if (!valid)
                    {
                        foreach (ActivityPeriodViewModel activityPeriod in ActivityPeriods)
                        {
                            this.AddErrorInActivityPeriodsDictionary(activityPeriod, "", "В данном типе формы может быть только одна запись о стаже.");
                        }
                    }
                    break;
            }
            return valid;
        }

        /// <summary>
        /// Picks the date rules by form type. An undefined type makes every row invalid.
        /// </summary>
        private bool AreValidActivityPeriodDates(ActivityPeriodViewModel activityPeriod)
        {
            bool isValid = false;
            switch (this.PU6Type)
            {
                case PU6Type.Initial:
                case PU6Type.Appointment:
                    isValid = AreValidActivityPeriodDatesInInitialOrPensionPU6Form(activityPeriod);
                    break;
                case PU6Type.Correct:
                    isValid = AreValidActivityPeriodDatesInCorrectionPU6Form(activityPeriod);
                    break;
                case PU6Type.Cancel:
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    isValid = AreValidActivityPeriodDatesInRejectionPU6Form(activityPeriod);
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Both dates must be empty. The wording of the message differs for the cancel form.
        /// </summary>
        private bool AreValidActivityPeriodDatesInRejectionPU6Form(ActivityPeriodViewModel currentActivityPeriod)
        {
            bool isValid = true;

            // в отменяющей: поле начало периода работы(DateFrom)  и 
            //поле окончание периода работыДАТАТЕ(От;ДАТАТЕ) должны быть пустыми
            if (currentActivityPeriod.DateFrom != null)
            {
                if (this.PU6Type == PU6Type.Cancel)
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Для типа формы отменяющая дата начала не заполняется.");

                }
                else
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Данное поле должно быть пустым.");
                }
                isValid = false;
            }
            if (currentActivityPeriod.DateTo != null)
            {
                if (this.PU6Type == PU6Type.Cancel)
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Для типа формы отменяющая дата окончания не заполняется.");
                }
                else
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Данное поле должно быть пустым.");
                }
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// Both dates are required. A missing date fails the nullable comparisons below, so it gets
        /// only the "must be filled" message and no range error.
        /// </summary>
        private bool AreValidActivityPeriodDatesInInitialOrPensionPU6Form(ActivityPeriodViewModel currentActivityPeriod)
        {
            bool isValid = true;

            if (currentActivityPeriod.DateFrom == null)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Начало периода работы должно быть заполнено.");
                isValid = false;
            }
            if (currentActivityPeriod.DateTo == null)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Окончание периода работы должно быть заполнено.");
                isValid = false;
            }

            if (currentActivityPeriod.DateFrom < StartQuarterDateTime || currentActivityPeriod.DateFrom > EndQuarterDateTime)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Период деятельности выходит за границы текущего квартала.");
                isValid = false;
            }

            if (currentActivityPeriod.DateTo < StartQuarterDateTime || currentActivityPeriod.DateTo > EndQuarterDateTime)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Период деятельности выходит за границы текущего квартала.");
                isValid = false;
            }
            if (currentActivityPeriod.DateFrom > currentActivityPeriod.DateTo)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Начало периода позже конца периода.");
                isValid = false;
            }


            // A row is flagged when its start or end falls inside another complete row. For days
            // 1–31 and 10–20 of the same month, the outer row's ends are outside the inner one,
            // but the inner row's start lies inside the outer one. Each overlapping pair therefore
            // flags at least one row.
            if (ActivityPeriods.Count > 1)
            {
                foreach (ActivityPeriodViewModel elem in ActivityPeriods)
                {
                    if (currentActivityPeriod != elem)
                    {
                        if (currentActivityPeriod.DateFrom != null && currentActivityPeriod.DateTo != null && elem.DateFrom != null && elem.DateTo != null)
                        {
                            if ((currentActivityPeriod.DateFrom >= elem.DateFrom && currentActivityPeriod.DateFrom <= elem.DateTo) || (currentActivityPeriod.DateTo >= elem.DateFrom && currentActivityPeriod.DateTo <= elem.DateTo))
                            {
                                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Пересечение с другим периодом деятельности.");
                                isValid = false;
                            }
                        }
                    }

                }
            }
            // A complete row must lie wholly inside one actual period. If none contains it, the
            // message lists the actual periods that cross the quarter. With no such period, Remove
            // drops the header's own colon before the full stop.
            if (ActualPeriods != null)
            {
                Period currentQuarter = new Period(StartQuarterDateTime, EndQuarterDateTime);
                List<Period> crossQuarters = new List<Period>();
                bool IsMatching = false; //Сопоставимо с актуальными периодами профессии по перечню.
                if (currentActivityPeriod.DateFrom != null && currentActivityPeriod.DateTo != null)
                {
                    Period currentPeriod = new Period(currentActivityPeriod.DateFrom == null ? DateTime.MinValue : (DateTime)currentActivityPeriod.DateFrom, currentActivityPeriod.DateTo == null ? DateTime.MinValue : (DateTime)currentActivityPeriod.DateTo);

                    foreach (Period period in ActualPeriods)
                    {
                        if (period.Contains(currentPeriod))
                        {
                            IsMatching = true;
                            break;
                        }
                        else
                        {
                            if (period.IsCross(currentQuarter))
                            {
                                crossQuarters.Add(period);
                            }
                        }
                    }
                    if (!IsMatching)
                    {
                        this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Данный период не соответствует актуальному периоду профессии по перечню.");
                        StringBuilder Msg = new StringBuilder("Актуальный период профессии по перечню равен:");
                        foreach (Period crossPeriod in crossQuarters)
                        {
                            Msg.Append(crossPeriod.ToString());
                            Msg.Append(",");
                        }
                        Msg.Remove(Msg.Length - 1, 1);

                        Msg.Append(".");
                        this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", Msg.ToString());

                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Same rules as the initial form, except a single row may leave both dates empty. Filling
        /// one date requires the other, and with two or more rows both dates are always required.
        /// </summary>
        private bool AreValidActivityPeriodDatesInCorrectionPU6Form(ActivityPeriodViewModel currentActivityPeriod)
        {
            bool isValid = true;

            if (currentActivityPeriod.DateFrom == null)
            {
                if (currentActivityPeriod.DateTo != null || this.ActivityPeriods.Count > 1)
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Начало периода работы должно быть заполнено.");
                    isValid = false;
                }

            }
            if (currentActivityPeriod.DateTo == null)
            {
                if (currentActivityPeriod.DateFrom != null || this.ActivityPeriods.Count > 1)
                {
                    this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Окончание периода работы должно быть заполнено.");
                    isValid = false;
                }
            }
            if (currentActivityPeriod.DateFrom < StartQuarterDateTime || currentActivityPeriod.DateFrom > EndQuarterDateTime)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateFrom", "Период деятельности выходит за границы текущего квартала.");
                isValid = false;
            }

            if (currentActivityPeriod.DateTo < StartQuarterDateTime || currentActivityPeriod.DateTo > EndQuarterDateTime)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "DateTo", "Период деятельности выходит за границы текущего квартала.");
                isValid = false;
            }
            if (currentActivityPeriod.DateFrom > currentActivityPeriod.DateTo)
            {
                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Начало периода позже конца периода.");
                isValid = false;
            }
            if (ActivityPeriods.Count > 1)
            {
                foreach (ActivityPeriodViewModel elem in ActivityPeriods)
                {
                    if (currentActivityPeriod != elem)
                    {
                        if (currentActivityPeriod.DateFrom != null && currentActivityPeriod.DateTo != null && elem.DateFrom != null && elem.DateTo != null)
                        {
                            if ((currentActivityPeriod.DateFrom >= elem.DateFrom && currentActivityPeriod.DateFrom <= elem.DateTo) || (currentActivityPeriod.DateTo >= elem.DateFrom && currentActivityPeriod.DateTo <= elem.DateTo))
                            {
                                this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Пересечение с другим периодом деятельности.");
                                isValid = false;
                            }
                        }
                    }

                }
            }
            if (ActualPeriods != null)
            {
                Period currentQuarter = new Period(StartQuarterDateTime, EndQuarterDateTime);
                List<Period> crossQuarters = new List<Period>();
                bool IsMatching = false;
                if (currentActivityPeriod.DateFrom != null && currentActivityPeriod.DateTo != null)
                {
                    Period currentPeriod = new Period(currentActivityPeriod.DateFrom == null ? DateTime.MinValue : (DateTime)currentActivityPeriod.DateFrom, currentActivityPeriod.DateTo == null ? DateTime.MinValue : (DateTime)currentActivityPeriod.DateTo);

                    foreach (Period period in ActualPeriods)
                    {
                        if (period.Contains(currentPeriod))
                        {
                            IsMatching = true;
                            break;
                        }
                        else
                        {

                            if (period.IsCross(currentQuarter))
                            {
                                crossQuarters.Add(period);
                            }
                        }
                    }
                    if (!IsMatching)
                    {


                        this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", "Данный период не соответствует актуальному периоду профессии по перечню.");
                        StringBuilder Msg = new StringBuilder("Актуальный период профессии по перечню равен:");
                        foreach (Period crossPeriod in crossQuarters)
                        {
                            Msg.Append(crossPeriod.ToString());
                            Msg.Append(",");

                        }
                        Msg.Remove(Msg.Length - 1, 1);
                        Msg.Append(".");

                        this.AddErrorInActivityPeriodsDictionary(currentActivityPeriod, "", Msg.ToString());
                        isValid = false;
                    }

                }

            }
            return isValid;
        }

        /// <summary>
        /// Runs for the six listed non-cancel types only. Simple and FullTime require their fields
        /// only on the Initial, Correct and Appointment types. Passenger requires Extra1 to be 1 or
        /// 2 on all six, and an empty Extra1 fails that test. The two messages for one column are
        /// joined into one text.
        /// </summary>
        private bool ValidateExtra2()
        {
            bool isValid = true;
            switch (PU6Type)
            {
                case PU6Type.Initial:
                case PU6Type.Correct:
                case PU6Type.Appointment:
                case PU6Type.InitialDebitor:
                case PU6Type.AppointmentDebitor:
                case PU6Type.CorrectDebitor:
                    foreach (ActivityPeriodViewModel activityPeriodPerson in ActivityPeriods)
                    {
                        switch (Extra2TypeForm)
                        {
                            case Extra2Type.Simple:

                                if (PU6Type != PU6Type.Cancel && PU6Type != PU6Type.InitialDebitor && PU6Type != PU6Type.AppointmentDebitor && PU6Type != PU6Type.CorrectDebitor)
                                {


                                    if (activityPeriodPerson.Extra1 == null)
                                    {
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Дополнительный показатель 2.1 должен быть заполнен.");
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Необходимо ввести количество дней.");
                                        isValid = false;
                                    }
                                }

                                break;

                            case Extra2Type.FullTime:
                                if (PU6Type != PU6Type.Cancel && PU6Type != PU6Type.InitialDebitor && PU6Type != PU6Type.AppointmentDebitor && PU6Type != PU6Type.CorrectDebitor)
                                {


                                    if (activityPeriodPerson.Extra1 == null)
                                    {
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Дополнительный показатель 2.1 должен быть заполнен.");
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Необходимо ввести количество часов(не более 999).");
                                        isValid = false;
                                    }
                                    if (activityPeriodPerson.Extra2 == null)
                                    {
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra2", "Дополнительный показатель 2.2 должен быть заполнен.");
                                        AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra2", "Необходимо ввести количество минут от 0 до 59.");
                                        isValid = false;
                                    }

                                }
                                break;
                            case Extra2Type.Passenger:
                                if (activityPeriodPerson.Extra1 != 1 && activityPeriodPerson.Extra1 != 2)
                                {
                                    AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Недопустимое значение дополнительного показателя 2.1.");
                                    AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "Extra1", "Необходимо ввести 1 или 2(1 - городской маршрут, 2 - пригородный маршрут).");
                                    isValid = false;
                                }
                                break;


                        }
                    }
                    break;
                default:
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Every row needs a code, and all rows must share the same code. With codes A, A and B,
        /// the distinct list holds two codes, so all three rows get the mixed-code error, not just
        /// the odd one.
        /// </summary>
        private bool ValidateActivityTypeCode()
        {
            bool isValid = true;
            bool areEqual = true; //все ли записи в форме имеют одинаковый код деятельности
            List<string> codes = new List<string>(); // обновляемый список кодов деятельности в записях
            foreach (ActivityPeriodViewModel activityPeriodPerson in ActivityPeriods)
            {
                if (string.IsNullOrEmpty(activityPeriodPerson.ActivityTypeCode))
                {
                    AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "ActivityTypeCode", "Код вида деятельности должен быть заполнен.");
                    isValid = false;
                }
                if (!string.IsNullOrEmpty(activityPeriodPerson.ActivityTypeCode) && !codes.Contains(activityPeriodPerson.ActivityTypeCode))
                {
                    codes.Add(activityPeriodPerson.ActivityTypeCode);
                }
            }
            if (codes.Count > 1)
            {
                areEqual = false;
            }

            foreach (ActivityPeriodViewModel activityPeriodPerson in ActivityPeriods)
            {
                if (!string.IsNullOrEmpty(activityPeriodPerson.ActivityTypeCode) && !areEqual)
                {
                    AddErrorInActivityPeriodsDictionary(activityPeriodPerson, "ActivityTypeCode", "В одной форме не могут одновременно содержаться данные коды вида деятельности.");
                    isValid = false;
                }
            }

            return isValid;
        }

        /// <summary>
        /// Creates the row's inner map on its first error. A further error for the same column is
        /// appended on a new line.
        /// </summary>
        private void AddErrorInActivityPeriodsDictionary(ActivityPeriodViewModel key, string columnName, string error)
        {
            if (activityPeriodsDictError.ContainsKey(key))
            {
                if (activityPeriodsDictError[key].ContainsKey(columnName))
                {
                    activityPeriodsDictError[key][columnName] += Environment.NewLine + error;
                }
                else
                {
                    activityPeriodsDictError[key].Add(columnName, error);
                }
            }
            else
            {
                activityPeriodsDictError.Add(key, new Dictionary<string, string>());
                activityPeriodsDictError[key].Add(columnName, error);
            }
        }

        /// <summary>
        /// When the row has an error for the named column, all of that row's column errors are
        /// cleared, not just that one.
        /// </summary>
        private void RemoveErrorInActivityPeriodsDictionary(ActivityPeriodViewModel key, string columnName)
        {
            if (activityPeriodsDictError.ContainsKey(key) && activityPeriodsDictError[key].ContainsKey(columnName))
            {
                activityPeriodsDictError[key].Clear();
            }
        }

        /// <summary>
        /// Returns None for a code missing from the rule table. The code must not be null, because
        /// Dictionary.ContainsKey rejects null keys.
        /// </summary>
        public static Extra2Type GetExtra2Type(string activityTypeCode)
        {
            Extra2Type extra2Type = Extra2Type.None;
            if (dictionaryRuleForExtra2.ContainsKey(activityTypeCode))
            {
                extra2Type = (Extra2Type)dictionaryRuleForExtra2[activityTypeCode];
            }
            return extra2Type;
        }

        /// <summary>
        /// Возвращает список возможных кодов деятельностей по конкретному коду
        /// </summary>
        /// <returns></returns>
        public static List<string> GetCompatibleActivityTypeCodes(string activityTypeCode)
        {
            if (dictionaryRuleForChooseActivity.ContainsKey(activityTypeCode))
            {
                return new List<string>(dictionaryRuleForChooseActivity[activityTypeCode]);
            }
            else
            {
                return new List<string> { activityTypeCode };
            }
        }

        /// <summary>
        /// One line per stored message. A message that collected several errors for one column
        /// spans several lines.
        /// </summary>
        public string GetActivityPeriodsError()
        {
            StringBuilder errors = new StringBuilder();
            foreach (ActivityPeriodViewModel activityPeriod in activityPeriodsDictError.Keys)
            {
                foreach (string error in activityPeriodsDictError[activityPeriod].Values)
                {
                    errors.AppendLine(error);
                }
            }
            return errors.ToString();
        }

        /// <summary>
        /// Form-level errors from the inherited errors map come first, then the row errors.
        /// Identical texts are written once, so the same message on two rows appears only once.
        /// </summary>
        public string GetAllErrors()
        {
            StringBuilder errors = new StringBuilder();
            List<string> errorsList = new List<string>();
            errorsList.AddRange(this.errors.Values);
            foreach (KeyValuePair<ActivityPeriodViewModel, Dictionary<string, string>> kvp in activityPeriodsDictError)
            {
                errorsList.AddRange(kvp.Value.Values);
            }
            foreach (string s in errorsList.Distinct())
            {
                errors.AppendLine(s);
            }
            return errors.ToString();
        }

        /// <summary>
        /// Only the Contribution error belongs to the charge step and is cleared here.
        /// </summary>
        public void ClearErrorsInChargeStep()
        {
            this.RemoveError("Contribution");
        }

        /// <summary>
        /// Empties every row's payment sum and leaves the contribution sums as they are.
        /// </summary>
        public void CleanCharges()
        {
            foreach (ChargeViewModel ch in this.Charges)
            {
                ch.PaymentSum = null;
            }
        }
    }
}
