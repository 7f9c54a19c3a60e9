/*
 * Holds the editable state of one ПУ-6 form for data binding and converts it to and from PU6DTO.
 * LoadFromDTO fills the properties and the month, period and lookup lists from a DTO, and GetDTO
 * builds a new DTO from the current values. The constructor must run first because it creates
 * every bound list, including the thirteen charge rows that both conversions index by position.
 * The year choices come from the static list filled by SetYears, which all instances share.
 * SetSummaExtra2 totals the period extras into Extra21Sum and Extra22Sum according to the activity
 * type.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Nabivalka.PU6.DAL;
using System.ComponentModel;
using VELLABEX.Nabivalka.PU6.Model;
using VELLABEX.Domain.Base;


namespace VELLABEX.Nabivalka.PU6.ViewModel
{
	/// <summary>
	/// Вьюмодел для ПУ-6
	/// </summary>
	public class PU6ViewModel : ViewModelBase
	{
		/// <summary>
		/// Shared by every instance and filled only by SetYears; each constructor copies whatever
		/// it holds at that moment into YearDataSource, so SetYears has to run before any view
		/// model is built.
		/// </summary>
		private static List<int> years = new List<int>();

		private int quarter;
		/// <summary>
		/// Fixed quarter choices; the constructor adds them to QuarterDataSource in this order.
		/// </summary>
		private readonly List<int> quarters = new List<int>
		                                      	{ 1, 2, 3, 4 };

		private int year;

		private PU6Type pu6Type;
		/// <summary>
		/// The constructor adds these to PU6TypeDataSource in this order, so the list order is the
		/// order of the choices.
		/// </summary>
		private readonly List<PU6Type> pu6Types = new List<PU6Type>
		                                          	{ PU6Type.Initial, PU6Type.Correct, PU6Type.Cancel, PU6Type.Appointment, PU6Type.InitialDebitor, PU6Type.AppointmentDebitor, PU6Type.CorrectDebitor };
                                                              
		private DateTime fillDate;
		private string ensuranceNumber;
		private string lastName;
		private string firstName;
		private string middleName;
		private string phone;
		private PU6ProfessionModel profession;
		private PU6SpecialMarkModel specialMark;
		private string activityTypeCode;
		private TariffViewModel tariff;
		private decimal? contribution;
		private decimal? paymentSum;
		private decimal? contributionSum;
		private decimal? extra21Sum;
		private decimal? extra22Sum;

		/// <summary>
		/// Twelve month names plus a closing total row, so Charges has thirteen entries: month N is
		/// at index N-1 and the total is at index 12.
		/// </summary>
		private readonly List<string> months = new List<string>
		                                       	{ "Январь", "Февраль", "Март", "Апрель", "Май", "Июнь", "Июль", "Август", "Сентябрь", "Октябрь", "Ноябрь", "Декабрь", "ИТОГО" };

		public long PU6Id { get; set; }

		public BindingList<QuarterViewModel> QuarterDataSource { get; set; }

		public int Quarter
		{
			get { return quarter; }
			set
			{
				// The setter stores the value and raises PropertyChanged only when the value
				// differs, so assigning the same value again sends no notification. Most setters
				// below follow the same pattern.
				if (Quarter != value)
				{
					quarter = value;
					NotifyPropertyChanged("Quarter");
				}
			}
		}

		public BindingList<YearViewModel> YearDataSource { get; set; }

		public int Year
		{
			get { return year; }
			set
			{
				if (Year != value)
				{
					year = value;
					NotifyPropertyChanged("Year");
				}
			}
		}

		public BindingList<PU6TypeViewModel> PU6TypeDataSource { get; set; }

		public PU6Type PU6Type
		{
			get { return pu6Type; }
			set
			{
				if (PU6Type != value)
				{
					pu6Type = value;
					NotifyPropertyChanged("PU6Type");
				}
			}
		}

		public DateTime FillDate
		{
			get { return fillDate; }
			set
			{
				if (FillDate != value)
				{
					fillDate = value;
					NotifyPropertyChanged("FillDate");
				}
			}
		}

		public long PersonId { get; set; }

		public string EnsuranceNumber
		{
			get { return ensuranceNumber; }
			set
			{
				if (EnsuranceNumber != value)
				{
					ensuranceNumber = value;
					NotifyPropertyChanged("EnsuranceNumber");
				}
			}
		}

		public string LastName
		{
			get { return lastName; }
			set
			{
				if (LastName != value)
				{
					lastName = value;
					NotifyPropertyChanged("LastName");
				}
			}
		}

		public string FirstName
		{
			get { return firstName; }
			set
			{
				if (FirstName != value)
				{
					firstName = value;
					NotifyPropertyChanged("FirstName");
				}
			}
		}

		public string MiddleName
		{
			get { return middleName; }
			set
			{
				if (MiddleName != value)
				{
					middleName = value;
					NotifyPropertyChanged("MiddleName");
				}
			}
		}

		public string Phone
		{
			get { return phone; }
			set
			{
				if (Phone != value)
				{
					phone = value;
					NotifyPropertyChanged("Phone");
				}
			}
		}

		public BindingList<ProfessionViewModel> ProfessionCodeDataSource { get; set; }

		public PU6ProfessionModel Profession
		{
			get { return profession; }
			set
			{
				if (Profession != value)
				{
					// The current profession is added to an empty ProfessionCodeDataSource, so the
					// bound list holds at least the value in use. Once the list has any entry,
					// nothing is added, and a null value never adds anything.
					if (ProfessionCodeDataSource.Count == 0 && value != null)
					{
						ProfessionCodeDataSource.Add(new ProfessionViewModel { Profession = value });
					}


					profession = value;
					NotifyPropertyChanged("Profession");
				}
			}
		}

		public BindingList<SpecialMarkViewModel> SpecialMarkDataSource { get; set; }

		public PU6SpecialMarkModel SpecialMark
		{
			get { return specialMark; }
			set
			{
				if (SpecialMark != value)
				{
					// Same seeding as for Profession: the first non-null mark goes into an empty
					// SpecialMarkDataSource and nothing more is added after that.
					if (SpecialMarkDataSource.Count == 0 && value != null)
					{
						SpecialMarkDataSource.Add(new SpecialMarkViewModel { SpecialMark = value });
					}

					specialMark = value;
					NotifyPropertyChanged("SpecialMark");
				}
			}
		}

		public BindingList<ActivityTypeCodeViewModel> ActivityTypeCodeDataSource { get; set; }

		/// <summary>
		/// Непосредственно код вида деятельности 
		/// </summary>
		public string ActivityTypeCode
		{
			get { return activityTypeCode; }
			set
			{
				if (ActivityTypeCode != value)
				{
					// Both lists get the code only while they are empty and the value is non-null.
					// LoadFromDTO then adds the compatible codes to ChoosedActivityTypeCodes after
					// this setter has run.
					if (ActivityTypeCodeDataSource.Count == 0 && value != null)
					{
						ActivityTypeCodeDataSource.Add(new ActivityTypeCodeViewModel(value));
					}
					if (ChoosedActivityTypeCodes.Count == 0 && value != null)
					{
						ChoosedActivityTypeCodes.Add(new ActivityTypeCodeViewModel(value));
					}

					activityTypeCode = value;
					NotifyPropertyChanged("ActivityTypeCode");
				}
			}
		}

		//только те, которые выбрал пользователь, заполняем когда люодм грузим пу6 - собираем выбор
		public BindingList<ActivityTypeCodeViewModel> ChoosedActivityTypeCodes { get; set; }

        public List<ActivityTypeCode_Tariff> ActivityTypeCodes_Tariffs { get; set; }

		public BindingList<TariffViewModelWrap> TariffDataSource { get; set; }

		public TariffViewModel Tariff
		{
			get { return tariff; }
			set
			{
				// The static object.Equals accepts null on either side, so the change check works
				// when no tariff has been set yet.
				if (!Equals(Tariff, value))
				{
					// Seeds an empty TariffDataSource with the first non-null tariff, wrapped in
					// TariffViewModelWrap, in the same way as the other lookup lists.
					if (TariffDataSource.Count == 0 && value != null)
					{
						TariffDataSource.Add(new TariffViewModelWrap(value));
					}
					tariff = value;
					NotifyPropertyChanged("Tariff");
				}
			}
		}


		public BindingList<ActivityPeriodViewModel> ActivityPeriods { get; set; }

		public BindingList<ChargeViewModel> Charges { get; set; }

		public decimal? Contribution
		{
			get { return contribution; }
			set
			{
				if (Contribution != value)
				{
					contribution = value;
					NotifyPropertyChanged("Contribution");
				}
			}
		}

		public decimal? PaymentSum
		{
			get { return paymentSum; }
			set { paymentSum = value; }
		}

		public decimal? ContributionSum
		{
			get { return contributionSum; }
			set { contributionSum = value; }
		}

		public decimal? Extra21Sum
		{
			get { return extra21Sum; }
			set
			{
				if (Extra21Sum != value)
				{
					extra21Sum = value;
					NotifyPropertyChanged("Extra21Sum");
				}
			}
		}

		public decimal? Extra22Sum
		{
			get { return extra22Sum; }
			set
			{
				if (Extra22Sum != value)
				{
					extra22Sum = value;
					NotifyPropertyChanged("Extra22Sum");
				}
			}
		}


		public IPU6ActivityTypeCodeDB ActivityTypeCodeDB { get; set; }

		public IPU6ProfessionDB ProfessionCodeDB { get; set; }

		public IPU6SpecialMarkDB SpecialMarkDB { get; set; }

		public IPersonDB PersonDB { get; set; }

		public IClientPersonDB ClientPersonDB { get; set; }

		public static void SetYears(List<int> yearsByReportRow)
		{
			// Sorts the caller's list in place and then appends ten more years to that same list,
			// so the caller sees it changed. Example: input {2009, 2007} becomes {2007, 2009} and
			// gives start year 2009. The list gains 2010 to 2019, and years ends up as 2007, 2009,
			// 2010 … 2019. With an empty input the start year is last calendar year. Duplicate
			// input years are kept.
			years.Clear();
			yearsByReportRow.Sort();
			int startYear;
			if (yearsByReportRow.Count>0)
				startYear = yearsByReportRow[yearsByReportRow.Count - 1];
			else
				startYear = DateTime.Now.Year - 1;
			for (int i = 1; i <= 10; i++)
				yearsByReportRow.Add(startYear + i);
			years.AddRange(yearsByReportRow);
		}

		public PU6ViewModel()
		{
			// PersonId starts as BaseDTO's null marker for long rather than 0, so "no person"
			// matches what the DTO layer uses.
			PersonId = BaseDTO.GetNullValue(PersonId);

			QuarterDataSource = new BindingList<QuarterViewModel>();
			YearDataSource = new BindingList<YearViewModel>();
			PU6TypeDataSource = new BindingList<PU6TypeViewModel>();

			ProfessionCodeDataSource = new BindingList<ProfessionViewModel>();
			SpecialMarkDataSource = new BindingList<SpecialMarkViewModel>();
			ActivityTypeCodeDataSource = new BindingList<ActivityTypeCodeViewModel>();
			ChoosedActivityTypeCodes = new BindingList<ActivityTypeCodeViewModel>();
			TariffDataSource = new BindingList<TariffViewModelWrap>();

			ActivityTypeCodes_Tariffs = new List<ActivityTypeCode_Tariff>();
            
			// Copies the static years as they are now. A later SetYears call does not change the
			// lists of view models that already exist.
			foreach (int year in years)
				YearDataSource.Add(new YearViewModel { Year = year });
			foreach (int quarter in quarters)
				QuarterDataSource.Add(new QuarterViewModel { Quarter = quarter });
			foreach (PU6Type pu6T in pu6Types)
				PU6TypeDataSource.Add(new PU6TypeViewModel { PU6Type = pu6T });

			
			// Both initializers must run before LoadFromDTO, which indexes Charges[0..12] and adds
			// to ActivityPeriods.
			InitializeActivityPeriods();
			InitializeCharges();
		}


		/// <summary>
		/// Builds a copy by sending the source through GetDTO and LoadFromDTO, so the source must
		/// meet GetDTO's preconditions. Anything GetDTO does not write into the DTO is not carried
		/// over.
		/// </summary>
		public PU6ViewModel(PU6ViewModel viewModel)
			: this()
		{
			PersonId = BaseDTO.GetNullValue(PersonId);

			PU6DTO pu6 = viewModel.GetDTO();
			LoadFromDTO(pu6);
		}

		public virtual void LoadFromDTO(PU6DTO pu6)
		{
			// Each load creates new data-access objects. PersonDB and ClientPersonDB get two
			// separate instances of the same client PersonDB class.
			ProfessionCodeDB = new PU6ProfessionDB();
			ActivityTypeCodeDB = new PU6ActivityTypeCodeDB();
			SpecialMarkDB = new PU6SpecialMarkDB();
			PersonDB = new Nabivalka.PU6.DAL.Client.PersonDB();
			ClientPersonDB = new Nabivalka.PU6.DAL.Client.PersonDB();

			PU6Id = pu6.PU6Id;
			Year = pu6.Year;
			PU6Type = pu6.PU6Type;
			Quarter = pu6.Quarter;
			FillDate = pu6.FillDate;

            // Profession is assigned before its inner DTO is filled in, so the Profession setter
            // puts this same model object into an empty ProfessionCodeDataSource. The inner
            // profession and its detail come from Clone() rather than from the DTO's own objects.
            Profession = new PU6ProfessionModel();
            if (pu6.ProfessionDTO != null)
                Profession.Profession = (ProfessionDTO)pu6.ProfessionDTO.Clone();
            if ((pu6.ProfessionDTO != null) && (pu6.ProfessionDTO.ProfessionDetail != null))
                Profession.Profession.ProfessionDetail = (ProfessionDetailDTO)pu6.ProfessionDTO.ProfessionDetail.Clone();
			// Special marks arrive as bare codes. Each code that is not the null marker is wrapped
			// in a SpecialMarkDTO that holds only that code.
			SpecialMark = new PU6SpecialMarkModel();
			if (!BaseDTO.IsNullValue(pu6.SpecialMark1))
			{
				SpecialMark.SpecialMark1 = new SpecialMarkDTO {SpecialMarkCode = pu6.SpecialMark1};
			}
			if (!BaseDTO.IsNullValue(pu6.SpecialMark2))
			{
				SpecialMark.SpecialMark2 = new SpecialMarkDTO {SpecialMarkCode = pu6.SpecialMark2};
			}
		
			// This has to come before the compatible-codes loop below, which reads
			// ActivityTypeCode.
			ActivityTypeCode = pu6.ActivityTypeCode;
			// Always creates a TariffViewModel, even when the DTO's tariff holds the null marker,
			// so Tariff is non-null after a load.
			Tariff = new TariffViewModel(pu6.Tariff);
			PersonId = pu6.PUPId;
			EnsuranceNumber = pu6.EnsuranceNum;
			LastName = pu6.LName;
			FirstName = pu6.FName;
			MiddleName = pu6.MName;
			foreach (string atName in EditPU6ViewModel.GetCompatibleActivityTypeCodes(ActivityTypeCode))
			{
				ChoosedActivityTypeCodes.Add(new ActivityTypeCodeViewModel(atName));
			}
			
			// Each period's ProfessionCode and ProfessionName are taken from Profession, so
			// Profession must already be set. The extras' null markers become C# nulls for
			// editing.
			foreach (ActivityPeriodDTO period in pu6.ActivityPeriods)
			{
				var periodViewModel = new ActivityPeriodViewModel
				              	{
				              		PU6AId = period.PU6AId,
				              		DateTo = period.DateTo,
				              		DateFrom = period.DateFrom,
				              		ActivityTypeCode = period.ActivityTypeCode,
				              		Extra1 = BaseDTO.IsNullValue(period.Extra1) ? (int?) null : period.Extra1,
									Extra2 = BaseDTO.IsNullValue(period.Extra2) ? (int?) null : period.Extra2,
                                    ProfessionCode = Profession.ToProfessionCodeString(),
                                    ProfessionName = Profession.ToProfessionNameString()
				              	};
				// Special marks are stored once per form but copied onto every period, and GetDTO
				// writes them back onto every period in the same way.
				if (!BaseDTO.IsNullValue(pu6.SpecialMark1)) 
				{
					periodViewModel.SpecialMark1 = pu6.SpecialMark1;
				}
				if (!BaseDTO.IsNullValue(pu6.SpecialMark2))
				{
					periodViewModel.SpecialMark2 = pu6.SpecialMark2;
				}
				
                
				ActivityPeriods.Add(periodViewModel);
			}
			// Month must be 1–12 to index into Charges; rows whose payment sum holds the null
			// marker are skipped and keep their defaults, as GetDTO stores only months with one.
			foreach (ContributionDTO contribution in pu6.Contributions)
			{
				if (!BaseDTO.IsNullValue(contribution.PaymentSum))
				{
					int month = contribution.Month;
					Charges[month - 1].PU6CId = contribution.PU6CId;
					Charges[month - 1].Tariff = contribution.Tariff;
					Charges[month - 1].ContributionSum = BaseDTO.IsNullValue(contribution.ContributionSum) ? (decimal?) null : contribution.ContributionSum;
					Charges[month - 1].PaymentSum = contribution.PaymentSum;
				}
			}

			Phone = pu6.Phone;

			// The form-level totals fill the ИТОГО row at index 12 and are also kept in PaymentSum
			// and ContributionSum, the properties GetDTO reads back.
			Charges[12].PaymentSum = BaseDTO.IsNullValue(pu6.PaymentSum) ? (decimal?) null : pu6.PaymentSum;
			Charges[12].ContributionSum = BaseDTO.IsNullValue(pu6.ContributionSum) ? (decimal?) null : pu6.ContributionSum;
			ContributionSum = BaseDTO.IsNullValue(pu6.ContributionSum) ? (decimal?) null : pu6.ContributionSum;
			PaymentSum = BaseDTO.IsNullValue(pu6.PaymentSum) ? (decimal?) null : pu6.PaymentSum;
			Contribution = BaseDTO.IsNullValue(pu6.Contribution) ? (decimal?) null : pu6.Contribution;
		}

		/// <summary>
		/// Expects Profession with a non-null inner Profession, and a non-null SpecialMark, as
		/// LoadFromDTO leaves them. A view model that has only been constructed has neither. C#
		/// nulls become BaseDTO null markers on the way out.
		/// </summary>
		public virtual PU6DTO GetDTO()
		{
			//создаем экземпляр новой пу6, из тех данных, что перед этим были заполнены в интерфейсе, записываем vm в пу6
			var pu6 = new PU6DTO
			          	{
			          		PU6Id = PU6Id,
			          		PU6Type = PU6Type,
			          		Year = Year,
			          		Quarter = Quarter,
			          		FillDate = FillDate,
			          		ProfessionDTO = (ProfessionDTO)Profession.Profession.Clone(),
			          	};
            if (Profession.Profession.ProfessionDetail != null)
                pu6.ProfessionDTO.ProfessionDetail = (ProfessionDetailDTO)Profession.Profession.ProfessionDetail.Clone();
			if (SpecialMark.SpecialMark1 != null)
			{
				pu6.SpecialMark1 = SpecialMark.SpecialMark1.SpecialMarkCode;
			}
			if (SpecialMark.SpecialMark2 != null)
			{
				pu6.SpecialMark2 = SpecialMark.SpecialMark2.SpecialMarkCode;
			}
		
			pu6.ActivityTypeCode = ActivityTypeCode;
			// A missing tariff is written as the decimal null marker.
			pu6.Tariff = Tariff == null ? BaseDTO.GetNullValue(pu6.Tariff) : Tariff.Tariff;

			// The person is written twice, as a nested PersonDTO and as the flat PUPId,
			// EnsuranceNum, FName, LName and MName fields.
			pu6.Person = new PersonDTO
			             	{
			             		PersonId = PersonId,
			             		FirstName = FirstName,
			             		LastName = LastName,
			             		MiddleName = MiddleName,
			             		EnsuranceNumber = EnsuranceNumber
			             	};
			pu6.PUPId = PersonId;
			pu6.EnsuranceNum = EnsuranceNumber;
			pu6.FName = FirstName;
			pu6.LName = LastName;
			pu6.MName = MiddleName;
            // The profession id goes to ProfessionId when IsOKRBProfession is true and to
            // VELLABEXProfessionId otherwise. The other field keeps its default, and IsOKRB
            // records which one was used.
            if (pu6.ProfessionDTO.IsOKRBProfession)
            {
                pu6.ProfessionId = pu6.ProfessionDTO.ProfessionID;
            }
            else
            {
                pu6.VELLABEXProfessionId = pu6.ProfessionDTO.ProfessionID;
            }
            pu6.IsOKRB = pu6.ProfessionDTO.IsOKRBProfession;
            
            // The detail id and code are filled only when a detail exists. Otherwise they keep the
            // DTO defaults.
            if (pu6.ProfessionDTO.ProfessionDetail != null)
            {
                pu6.ProfessionDetailId = pu6.ProfessionDTO.ProfessionDetail.ProfessionDetailID;
                pu6.ProfessionDetailCode = pu6.ProfessionDTO.ProfessionDetail.ProfessionDetailCode;
            }
            pu6.ComplexDoctorCode = pu6.ProfessionDTO.ComplexDoctorCode;
            
            pu6.ProfessionCode = pu6.ProfessionDTO.OKRBCode;
            pu6.ProfessionSubCode = pu6.ProfessionDTO.Subcode;
            
			pu6.Phone = Phone;

			pu6.Contributions = new List<ContributionDTO>();
			pu6.ActivityPeriods = new List<ActivityPeriodDTO>();

            // Every period gets the form-level profession, special marks, PU6Id and PUPId, so a
            // period cannot carry a profession of its own. Empty dates and extras become BaseDTO
            // null markers.
            foreach (ActivityPeriodViewModel period in ActivityPeriods)
            {
                var periodDTO = new ActivityPeriodDTO(pu6)
                    {
                        PU6AId = period.PU6AId,
                        PU6Id = pu6.PU6Id,
                        PUPId = pu6.PUPId,
                        DateFrom = period.DateFrom ?? BaseDTO.DateTime_NullValue,
                        DateTo = period.DateTo ?? BaseDTO.DateTime_NullValue,
                        ActivityTypeCode = period.ActivityTypeCode,
                        SpecialMark1 = pu6.SpecialMark1,
                        SpecialMark2 = pu6.SpecialMark2,
                        Extra1 = period.Extra1 ?? BaseDTO.GetNullValue(period.Extra1),
                        Extra2 = period.Extra2 ?? BaseDTO.GetNullValue(period.Extra2),
                    };

                periodDTO.IsOKRB = Profession.Profession.IsOKRBProfession;
                if (Profession.Profession.IsOKRBProfession)
                {
                    periodDTO.ProfessionId = Profession.Profession.ProfessionID;
                }
                else
                {
                    periodDTO.VELLABEXProfessionId = Profession.Profession.ProfessionID;
                }

                // ProfessionCodeText is filled only when OKRBCode is not the null marker, but
                // ProfessionCode is copied either way.
                if (!BaseDTO.IsNullValue(Profession.Profession.OKRBCode))
                    periodDTO.ProfessionCodeText = Profession.Profession.OKRBCode.ToString();
				periodDTO.ProfessionCode = Profession.Profession.OKRBCode;
				periodDTO.ProfessionSubCode = Profession.Profession.Subcode;
				periodDTO.ComplexDoctorCode = Profession.Profession.ComplexDoctorCode;
                if (Profession.Profession.ProfessionDetail != null)
                {
                    periodDTO.ProfessionDetailCode = Profession.Profession.ProfessionDetail.ProfessionDetailCode;
                    periodDTO.ProfessionDetailId = Profession.Profession.ProfessionDetail.ProfessionDetailID;
                }
                pu6.ActivityPeriods.Add(periodDTO);
            }

			// i is the 1-based month number that matches the position in Charges. The loop stops
			// at 13 so the ИТОГО row is never saved as a month.
			int i = 1;
			foreach (ChargeViewModel charge in Charges)
			{
				if (i == 13)
					break;
				// Only months with a payment sum are saved. Example: if only the March row has
				// one, a single ContributionDTO with Month = 3 is produced and ContributionCount
				// is 1. A month with a contribution sum but no payment sum is dropped.
				if (charge.PaymentSum != null)
				{
					var contribution = new ContributionDTO
					                   	{
					                   		ContributionSum = charge.ContributionSum ?? BaseDTO.GetNullValue(charge.ContributionSum),
					                   		PaymentSum = charge.PaymentSum ?? BaseDTO.GetNullValue(charge.PaymentSum),
					                   		Tariff = charge.Tariff,
					                   		Month = i,
					                   		PU6CId = charge.PU6CId,
					                   		PU6Id = pu6.PU6Id,
					                   		PUPId = pu6.PUPId,
					                   		Year = pu6.Year
					                   	};

					pu6.Contributions.Add(contribution);
				}
				i++;
			}

		    // The counts are set after both lists are complete, so they equal the number of rows
		    // written.
		    pu6.ActivityPeriodCount = pu6.ActivityPeriods.Count;
		    pu6.ContributionCount = pu6.Contributions.Count;

			// The form totals come from the properties, not from the ИТОГО row in Charges, so
			// edits made only in that row are not saved.
			pu6.Contribution = Contribution ?? BaseDTO.GetNullValue(Contribution);
			pu6.PaymentSum = PaymentSum ?? BaseDTO.GetNullValue(PaymentSum);
			pu6.ContributionSum = ContributionSum ?? BaseDTO.GetNullValue(ContributionSum);

			return pu6;
		}

		private void InitializeActivityPeriods()
		{
			ActivityPeriods = new BindingList<ActivityPeriodViewModel>();
			
		}

		/// <summary>
		/// Runs only from the constructor, before any tariff is set, so every row, including ИТОГО,
		/// starts with a tariff of zero.
		/// </summary>
		private void InitializeCharges()
		{
			Charges = new BindingList<ChargeViewModel>();

			foreach (string month in months)
			{
				var charge = new ChargeViewModel
				             	{
				             		Month = month,
									
				             		Tariff = Tariff == null || BaseDTO.IsNullValue(Tariff.Tariff) ? decimal.Zero : Tariff.Tariff
				             	};

				Charges.Add(charge);
			}
		}

		/// <summary>
		/// Recomputes the extras totals from ActivityPeriods. It does nothing when no activity type
		/// code is set, and the kind of total depends on the code's Extra2Type.
		/// </summary>
		public void SetSummaExtra2()
		{
			if (String.IsNullOrEmpty(ActivityTypeCode))
			{
				return;
			}
			Extra2Type extra2Type = EditPU6ViewModel.GetExtra2Type(ActivityTypeCode);
			switch (extra2Type)
			{
				case Extra2Type.FullTime:
					// Extra1 is summed as hours and Extra2 as minutes, and then whole hours are
					// carried out of the minutes. Example: periods (2 h 50 min) and (1 h 30 min)
					// give h = 3 and min = 80, which becomes 4 h 20 min. A null extra counts as 0.
					int h = 0, min=0;
					
					foreach (var period in ActivityPeriods)
					{
						h += period.Extra1 ?? 0;
						min += period.Extra2 ?? 0;
					}
					h += min/60;
					min = min%60;
					Extra21Sum = h;
					Extra22Sum = min;
					break;
				// Only Extra1 is summed. Extra22Sum keeps whatever value it already had.
				case Extra2Type.Simple:
					int d = 0;
					foreach (var period in ActivityPeriods)
					{
						d += period.Extra1 ?? 0;
					}
					Extra21Sum = d;
					break;
				// For these types neither total is changed.
				case Extra2Type.None:
				case Extra2Type.Passenger:
					break;
			}

		}
	}
	public class QuarterViewModel
	{
		public int Quarter { get; set; }

		/// <summary>
		/// A positive quarter shows as "N квартал", for example "3 квартал". Zero or a negative
		/// value shows as an empty string.
		/// </summary>
		public override string ToString()
		{
			if (Quarter > 0)
			{
				return String.Format("{0} квартал", Quarter);
			}
			else
			{
				return string.Empty;
			}
			
		}
		
	}

}
