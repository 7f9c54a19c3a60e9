/*
 * Backs a settings form. The constructor fills three bound lists: years read through VELLABEXRowDB
 * with 0 added, quarters 0 to 4, and seven PU6 types. It then loads the saved values from
 * PU6SettingsDB and validates them. Editing ChiefFIO or Phone revalidates both fields and updates
 * SaveEnabled, while Year, Quarter and PU6Type are stored without checks. Save copies the current
 * values into a PU6ParamsDTO and returns PU6SettingsDB's result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.Model;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.Base;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.Common;
using System.Text.RegularExpressions;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class SettingsViewModel : ViewModelBase
    {
        #region Constructors
        public SettingsViewModel()
        {
            this.YearDataSource = new BindingList<YearViewModel>();
            this.QuarterDataSource = new BindingList<QuarterViewModel>();
            this.PU6TypeDataSource = new BindingList<PU6TypeViewModel>();

            // 0 is added and the list is sorted, so the zero entry comes before any positive year.
            // Save skips a year of 0.
            this.years = new VELLABEXRowDB().GetActualYears();
            this.years.Add(0);
            this.years.Sort();

            foreach (int year in this.years)
            {
                this.YearDataSource.Add(new YearViewModel() { Year = year });
            }

            foreach (int quarter in this.quarters)
            {
                this.QuarterDataSource.Add(new QuarterViewModel() { Quarter = quarter });
            }

            foreach (PU6Type pu6Type in this.pu6Types)
            {
                this.PU6TypeDataSource.Add(new PU6TypeViewModel() { PU6Type = pu6Type });
            }

            // Values are assigned through the property setters, so change notifications fire.
            // Year, Quarter and PU6Type are taken as stored, even if they are missing from the
            // lists.
            var settings = this.pu6SettingsDB.GetSettings();

            ChiefFIO = settings.ChiefFIO;
            Phone = settings.Phone;
            Year = settings.DefaultYear;
            Quarter = settings.DefaultQuarter;
            PU6Type = settings.DefaultPU6Type;

            // This call is needed because ChiefFIO and Phone run CheckSave only when their value
            // changes. If a stored value equals the field's initial null, no check runs and
            // SaveEnabled would stay false although empty values are valid.
            CheckSave();
        }
        #endregion 
        #region Fields
        private int quarter;
        /// <summary>
        /// As with years, 0 is a selectable entry, and Save leaves DefaultQuarter unset when it is
        /// chosen.
        /// </summary>
        private readonly List<int> quarters = new List<int>() 
        {   0,
            1,
            2,
            3,
            4,      
        };
        private int year;
        private List<int> years = new List<int>();
        private PU6Type pu6Type;
        /// <summary>
        /// The order of this list is the order of the items in PU6TypeDataSource.
        /// </summary>
        private readonly List<PU6Type> pu6Types = new List<PU6Type>()
        {
            PU6Type.Correct,
            PU6Type.Initial,
            PU6Type.Cancel,
            PU6Type.Appointment,
            PU6Type.InitialDebitor,
            PU6Type.AppointmentDebitor,
            PU6Type.CorrectDebitor
        };
        private string chiefFIO;
        private string phone;
        private bool saveEnabled;
        private readonly PU6SettingsDB pu6SettingsDB = new PU6SettingsDB();
        #endregion

        #region Properties
        public BindingList<QuarterViewModel> QuarterDataSource { get; set; }
        public int Quarter
        {
            get
            {
                return this.quarter;
            }
            set
            {
                // No validation runs here; only ChiefFIO and Phone affect SaveEnabled.
                if (this.Quarter != value)
                {
                    this.quarter = value;
                    NotifyPropertyChanged("Quarter");
                }
            }
        }
        public BindingList<YearViewModel> YearDataSource { get; set; }
        public int Year
        {
            get
            {
                return this.year;
            }
            set
            {
                if (this.Year != value)
                {
                    this.year = value;
                    NotifyPropertyChanged("Year");
                }
            }
        }
        public BindingList<PU6TypeViewModel> PU6TypeDataSource { get; set; }
        public PU6Type PU6Type
        {
            get
            {
                return this.pu6Type;
            }
            set
            {
                if (this.PU6Type != value)
                {
                    this.pu6Type = value;
                    NotifyPropertyChanged("PU6Type");
                }
            }
        }
        public string ChiefFIO
        {
            get
            {
                return this.chiefFIO;
            }
            set
            {
                if (this.ChiefFIO != value)
                {
                    this.chiefFIO = value;
                    CheckSave();
                    NotifyPropertyChanged("ChiefFIO");
                }
            }
        }
        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                if (this.Phone != value)
                {
                    this.phone = value;
                    CheckSave();
                    NotifyPropertyChanged("Phone");
                }
            }
        }
        /// <summary>
        /// Set by CheckSave, and it notifies only on an actual change.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return this.saveEnabled;
            }
            set
            {
                if (this.saveEnabled != value)
                {
                    this.saveEnabled = value;
                    NotifyPropertyChanged("SaveEnabled");
                }
            }
        }
        #endregion 
        /// <summary>
        /// Сохранение текущих значений
        /// </summary>
        public bool Save()
        {
            PU6ParamsDTO pu6Settings = new PU6ParamsDTO();

            pu6Settings.ChiefFIO = ChiefFIO;

            pu6Settings.Phone = Phone;

            // A year or quarter of 0 is not copied, so the DTO keeps its own defaults for them.
            // ChiefFIO, Phone and the type are always copied, null included.
            if (Year > 0)
            {
                pu6Settings.DefaultYear = Year;
            }

            if (Quarter > 0)
            {
                pu6Settings.DefaultQuarter = Quarter;
            }

            pu6Settings.DefaultPU6Type = PU6Type;

            return this.pu6SettingsDB.Save(pu6Settings);
        }

        /// <summary>
        /// Both checks run on every call, so each field's error stays current. Example: a valid
        /// name with a phone rejected by PhoneNumberValidator adds a Phone error and makes
        /// SaveEnabled false.
        /// </summary>
        private void CheckSave()
        {
            bool saveEnabled = true;
            if (IsValidFIO())
            {
                RemoveError("ChiefFIO");
            }
            else
            {
                AddError("ChiefFIO", "Недопустимые символы в ФИО");
                saveEnabled = false;
            }

            if (IsValidPhone())
            {
                RemoveError("Phone");
            }
            else
            {
                AddError("Phone", "Неверный формат номера телефона");
                saveEnabled = false;
            }

            SaveEnabled = saveEnabled;
        }

        /// <summary>
        /// Валидация ФИО
        /// </summary>
        /// <returns>true, если ФИО корректно</returns>
        private bool IsValidFIO()
        {
            // An empty name is allowed. Otherwise the name needs one or more upper-case Cyrillic
            // letters, Ё, hyphens, dots, apostrophes or spaces, with no length limit. "ИВАНОВ
            // И.И." passes and "Иванов" fails because of its lower-case letters.
            return String.IsNullOrEmpty(ChiefFIO) || Regex.IsMatch(ChiefFIO, "^[-ЁА-Я.' ]+$");
        }

        /// <summary>
        /// Валидация номера телефона
        /// </summary>
        /// <returns>true, если номер телефона корректен</returns>
        private bool IsValidPhone()
        {
            // A null or empty phone is accepted; anything else goes to PhoneNumberValidator.Check.
            return String.IsNullOrEmpty(Phone) || PhoneNumberValidator.Check(Phone);
        }
    }
}
