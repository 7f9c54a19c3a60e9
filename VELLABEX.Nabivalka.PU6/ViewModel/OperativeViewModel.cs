using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Nabivalka.PU6.DAL;
using System.Linq;
using System.Globalization;
using System.Text;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Domain.PU6.BLL.ValidationRule;
using VELLABEX.Domain.PU6.BLL;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    /// <summary>
    /// Модель данных для оперативного формирования ПУ-6.
    /// </summary>
    public class OperativeViewModel : INotifyPropertyChanged
    {
        #region Поля
        private PU6DB pu6DB = new PU6DB(); //класс взаимодействия с базой данных.

        /// <summary>
        /// Максимально допустимое кол-во выбранных строк ПУ-6
        /// для запуска алгоритма удаления множества ПУ-6 из таблицы напрямую 
        /// (без их загрузки в программу). Для большего количества форм ПУ-6
        /// будут загружены все ПУ-6, попавшие под фильтр, и удалены по очереди.
        /// </summary>
        private const Int32 LimitCountForAlgorithmDeletingPU6Forms = 5;

        /// <summary>
        /// Шаблон строки с информацией о количестве ПУ-6 при отображении.
        /// </summary>
        private String countShowedFormsTemplate = "Показано {0} из {1} форм ПУ-6";

        private Boolean isCheckAll; //выбран ли флаг заголовка столбца.
        private Int32 countSelectedForms; //кол-во выбранных чекбоксов.
        private Boolean unloadEnabled; //активна ли кнопка Выгрузка.
        private Boolean validateEnabled; //активна ли кнопка Проверка.
        private Boolean printEnabled; //активна ли кнопка Печать.
        private Boolean deleteEnabled; //активна ли кнопка Удалить.
        private Boolean editEnabled; //активна ли кнопка Редактирование.
        private String countShowedForms; //Отображаемое количество форм в виде строки.       

        private String filterLastName; //Фильтр по фамилии.
        private String filterEnsuranceNumber; //Фильтр по снилс.
        private String filterActivityTypeCode; //Поиск по виду деятельности.
        private String filterTariff; //Поиск по ставкам.
        private DateTime filterFillDate; //Выбранная дата заполнения

        /// <summary>
        /// Таблица кваталов для фильтра на форме операторского режима.
        /// </summary>
        private List<Int32> quarters = new List<Int32>() { 0, 1, 2, 3, 4 };

        /// <summary>
        /// 0 is the first item of quarters and the value ResetFilter restores.
        /// </summary>
        private Int32 filterQuarter = 0; //выбранный квартал.
        public BindingList<QuarterViewModel> QuarterDataSource { get; set; }

        /// <summary>
        /// Список лет для фильтра на форме операторского режима.
        /// </summary>
        private List<Int32> years = new List<Int32>();

        private Int32 filterYear = 0; //выбранный год
        public BindingList<YearViewModel> YearDataSource { get; set; }

        /// <summary>
        /// Список типов ПУ-6 для фильтра на форме операторского режима.
        /// </summary>
        private List<PU6Type> pu6Types
            = new List<PU6Type>() { PU6Type.Undefined, PU6Type.Initial, PU6Type.Appointment, PU6Type.Correct, PU6Type.Cancel };

        private PU6Type filterPU6Type = PU6Type.Undefined; //выбранный тип формы ПУ-6
        public BindingList<PU6TypeViewModel> PU6TypeDataSource { get; set; }

        /// <summary>
        /// Пустая модель выбранной формы ПУ-6, которая используется для оттображения содержного в pu6EditorPanel
        /// </summary>
        private PU6ViewModel nullPU6ViewModel = new PU6ViewModel();

        /// <summary>
        /// Хранит ошибки проверок форм ПУ-6 в операторском режиме. Ключ - первичный ключ формы ПУ-6.
        /// </summary>
        private Dictionary<Int64, List<RuleMessage>> dictErrorsPU6 = new Dictionary<Int64, List<RuleMessage>>();

        /// <summary>
        /// Хранит статус валидности форм ПУ-6, проверенных в операторском режиме. Ключ - первичный ключ формы ПУ-6.
        /// </summary>
        private Dictionary<Int64, PU6ValidStatus> dictPU6ValidStatus = new Dictionary<Int64, PU6ValidStatus>();

        /// <summary>
        /// Текущая форма ПУ-6, отображаемая в editorPanel.
        /// </summary>
        private PU6ViewModel currentPU6Form;

        /// <summary>
        /// Текущая текст ошибок для текущей формы ПУ-6
        /// </summary>
        private String currentErrorTextPU6Form; 
        #endregion

        #region Свойства
        /// <summary>
        /// Идентификатор формы ПУ-6, которая последняя была корректирована (не ID edited_pack)!
        /// </summary>
        public Int64 LastModifiedPU6Id { get; set; }

        /// <summary>
        /// Выбран ли флаг заголовка столбца.
        /// </summary>
        public Boolean IsCheckAll
        {
            get
            {
                return isCheckAll;
            }
            set
            {
                if (IsCheckAll != value)
                {
                    isCheckAll = value;

                    // Rows are checked one by one; the count of checked rows and the button states
                    // are kept by PU6Forms_ListChanged, not here.
                    foreach (DgvPU6ViewModel pu6 in PU6Forms)
                    {
                        pu6.IsCheck = isCheckAll;
                    }

                    NotifyPropertyChanged("IsCheckAll");
                }
            }
        }

        /// <summary>
        /// Доступна ли кнопка Выгрузка.
        /// </summary>
        public Boolean UnloadEnabled
        {
            get
            {
                return unloadEnabled;
            }
            set
            {
                if (UnloadEnabled != value)
                {
                    unloadEnabled = value;
                    NotifyPropertyChanged("UnloadEnabled");
                }
            }
        }

        /// <summary>
        /// Доступна ли кнопка Проверка.
        /// </summary>
        public Boolean ValidateEnabled
        {
            get
            {
                return validateEnabled;
            }
            set
            {
                if (ValidateEnabled != value)
                {
                    validateEnabled = value;
                    NotifyPropertyChanged("ValidateEnabled");
                }
            }
        }

        /// <summary>
        /// Доступна ли кнопка Печать.
        /// </summary>
        public Boolean PrintEnabled
        {
            get
            {
                return printEnabled;
            }
            set
            {
                if (PrintEnabled != value)
                {
                    printEnabled = value;
                    NotifyPropertyChanged("PrintEnabled");
                }
            }
        }

        /// <summary>
        /// Доступна ли кнопка Удалить.
        /// </summary>
        public Boolean DeleteEnabled
        {
            get
            {
                return deleteEnabled;
            }
            set
            {
                if (DeleteEnabled != value)
                {
                    deleteEnabled = value;
                    NotifyPropertyChanged("DeleteEnabled");
                }
            }
        }

        /// <summary>
        /// Доступна ли кнопка Редактирование.
        /// </summary>
        public Boolean EditEnabled
        {
            get
            {
                return editEnabled;
            }
            set
            {
                if (EditEnabled != value)
                {
                    editEnabled = value;
                    NotifyPropertyChanged("EditEnabled");
                }
            }
        }

        /// <summary>
        /// Отображаемое количество строк таблицы в виде строки:
        /// кол-во отображаемых записей / кол-во всех записей в БД.
        /// </summary>
        public String CountShowedForms
        {
            get
            {
                return countShowedForms;
            }
            set
            {
                if (CountShowedForms != value)
                {
                    countShowedForms = value;
                    NotifyPropertyChanged("CountShowedForms");
                }
            }
        }

        /// <summary>
        /// Фильтр по фамилии.
        /// </summary>
        public String FilterLastName
        {
            get
            {
                return filterLastName;
            }
            set
            {
                if (FilterLastName != value)
                {
                    filterLastName = value;
                    NotifyPropertyChanged("FilterLastName");
                }
            }
        }

        /// <summary>
        /// Фильтр по снилс.
        /// </summary>
        public String FilterEnsuranceNumber
        {
            get
            {
                return filterEnsuranceNumber;
            }
            set
            {
                if (FilterEnsuranceNumber != value)
                {
                    filterEnsuranceNumber = value;
                    NotifyPropertyChanged("FilterEnsuranceNumber");
                }
            }
        }

        /// <summary>
        /// Поиск по виду деятельности.
        /// </summary>
        public String FilterActivityTypeCode
        {
            get
            {
                return filterActivityTypeCode;
            }
            set
            {
                if (FilterActivityTypeCode != value)
                {
                    filterActivityTypeCode = value;
                    NotifyPropertyChanged("FilterActivityTypeCode");
                }
            }
        }

        /// <summary>
        /// Поиск по ставкам.
        /// </summary>
        public String FilterTariff
        {
            get
            {
                return filterTariff;
            }
            set
            {
                if (FilterTariff != value)
                {
                    filterTariff = value;
                    NotifyPropertyChanged("FilterTariff");
                }
            }
        }

        /// <summary>
        /// Выбранная дата заполнения
        /// </summary>
        public DateTime FilterFillDate
        {
            get
            {
                return filterFillDate;
            }
            set
            {
                if (FilterFillDate != value)
                {
                    filterFillDate = value;
                    NotifyPropertyChanged("FilterFillDate");
                }
            }
        }

        /// <summary>
        /// Выбранный квартал
        /// </summary>
        public Int32 FilterQuarter
        {
            get
            {
                return filterQuarter;
            }
            set
            {
                if (FilterQuarter != value)
                {
                    filterQuarter = value;
                    NotifyPropertyChanged("FilterQuarter");
                }
            }
        }

        /// <summary>
        /// Выбранный год
        /// </summary>
        public Int32 FilterYear
        {
            get
            {
                return filterYear;
            }
            set
            {
                if (FilterYear != value)
                {
                    filterYear = value;
                    NotifyPropertyChanged("FilterYear");
                }
            }
        }

        /// <summary>
        /// Выбранный тип формы ПУ-6
        /// </summary>
        public PU6Type FilterPU6Type
        {
            get
            {
                return filterPU6Type;
            }
            set
            {
                if (FilterPU6Type != value)
                {
                    filterPU6Type = value;
                    NotifyPropertyChanged("FilterPU6Type");
                }
            }
        }

        /// <summary>
        /// Отображаемые формы ПУ-6.
        /// </summary>
        public SortableBindingList<DgvPU6ViewModel> PU6Forms { get; set; }

        /// <summary>
        /// Текущая форма ПУ-6, отображаемая в editorPanel.
        /// </summary>
        public PU6ViewModel CurrentPU6Form
        {
            get
            {
                return currentPU6Form;
            }
            set
            {
                if (CurrentPU6Form != value)
                {
                    currentPU6Form = value;
                    NotifyPropertyChanged("CurrentPU6Form");
                }
            }
        }

        /// <summary>
        /// Текст ошибок текущей формы ПУ-6.
        /// </summary>
        public String CurrentErrorTextPU6Form
        {
            get
            {
                return currentErrorTextPU6Form;
            }
            set
            {
                if (CurrentErrorTextPU6Form != value)
                {
                    currentErrorTextPU6Form = value;
                    NotifyPropertyChanged("CurrentErrorTextPU6Form");
                }
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public OperativeViewModel()
        {
            // -1 means no form is marked as last edited, so AddPU6Forms leaves the row order as
            // loaded.
            LastModifiedPU6Id = -1;
            
            #region Список отчётных лет (фильтр)
            // Must run before the year list is filled below, which reads years.
            InitializeYears();
            #endregion

            PU6Forms = new SortableBindingList<DgvPU6ViewModel>();
            YearDataSource = new BindingList<YearViewModel>();
            QuarterDataSource = new BindingList<QuarterViewModel>();
            PU6TypeDataSource = new BindingList<PU6TypeViewModel>();

            foreach(Int32 year in years)
            {
                YearDataSource.Add(new YearViewModel() { Year = year });
            }
            foreach (Int32 quarter in quarters)
            {
                QuarterDataSource.Add(new QuarterViewModel() { Quarter = quarter });
            }
            foreach (PU6Type type in pu6Types)
            {
                PU6TypeDataSource.Add(new PU6TypeViewModel() { PU6Type = type });
            }

            PU6Forms.ListChanged += PU6Forms_ListChanged;

            UpdateCountShowedForms();
        }

        /// <summary>
        /// Обновляет список годов для фильтров. Нужно для автоматического добавления нового года.
        /// </summary>
        public void UpdateContentFilters()
        {
            // Only years missing from YearDataSource are added; none are removed, and new ones go
            // to the end. FilterYear is written back once the list has changed, so the year chosen
            // before the refresh stays selected.
            Int32 currentYear = FilterYear;
            InitializeYears();

            foreach (Int32 year in years)
            {
                if (YearDataSource.Count(y => y.Year == year) == 0)
                {
                    YearDataSource.Add(new YearViewModel() { Year = year });
                }
            }
            FilterYear = currentYear;
        }

        private void InitializeYears()
        {
            LastQuarterInfoDB lastQuarterInfo = new LastQuarterInfoDB();
            years = lastQuarterInfo.GetYearsInOperativeTab();
            // Year 0 is added last, so "all years" comes after the years found for the operative
            // tab.
            years.Add(0); //Для вывода всех форм независимо от года
        }

        /// <summary>
        /// Обновляет текстовую строку с информацией о количестве ПУ-6.
        /// </summary>
        private void UpdateCountShowedForms()
        {
            // Gives text like "Показано 20 из 150 форм ПУ-6". The first number is the rows in the
            // grid; the second is queried from the database on every call.
            CountShowedForms = String.Format(countShowedFormsTemplate, PU6Forms.Count, pu6DB.GetCountUnpackPU6Forms());
        }

        /// <summary>
        /// Обработчик события ListChanged.
        /// Доступность кнопок управления зависит от того, есть ли выбранные формы ПУ-6 в списке формы ПУ-6.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PU6Forms_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemChanged:
                    // Only IsCheck changes move the counter, and each notification counts as a
                    // real toggle: +1 when the row is now checked, −1 when not. Swap assigns rows
                    // through the indexer, which raises ItemChanged with no property descriptor,
                    // so moving rows never changes the count.
                    if (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "IsCheck")
                    {
                        if (PU6Forms[e.NewIndex].IsCheck)
                        {
                            countSelectedForms++;
                        }
                        else
                        {
                            countSelectedForms--;
                        }
                    }
                    break;

                // Clear, reload and row removal recount from scratch, so the counter cannot drift
                // across a rebuilt list. After Clear the count is 0 and every button goes off.
                case ListChangedType.Reset:
                case ListChangedType.ItemDeleted:
                    {
                        countSelectedForms = 0;
                        foreach (DgvPU6ViewModel pu6 in PU6Forms)
                        {
                            if (pu6.IsCheck)
                            {
                                countSelectedForms++;
                            }
                        }
                    }
                    break;
            }

             //Доступность кнопок управления.
            if (countSelectedForms == 0)
            {
                UnloadEnabled = false;
                DeleteEnabled = false;
                PrintEnabled = false;
                ValidateEnabled = false;
            }
            else
            {
                UnloadEnabled = true;
                DeleteEnabled = true;
                PrintEnabled = true;
                ValidateEnabled = true;
            }

            // Edit works on a single form, so it is on only when exactly one row is checked. The
            // other four buttons need at least one.
            if (countSelectedForms == 1)
            {
                EditEnabled = true;
            }
            else
            {
                EditEnabled = false;
            }
            
        }

        /// <summary>
        /// Добавляет форму ПУ-6 в таблицу. Увеличивает отображаемое кол-во добавленных форм.
        /// </summary>
        public void AddPU6Form(PU6DTO pu6)
        {
            DgvPU6ViewModel pu6ViewModel = new DgvPU6ViewModel();
            pu6ViewModel.LoadFromDTO(pu6);
            PU6Forms.Add(pu6ViewModel);
            // This status is set after the row is already in the list.
            pu6ViewModel.PU6ValidStatus = GetPU6ValidStatus(pu6ViewModel.PU6Id);
            UpdateCountShowedForms();
        }

        /// <summary>
        /// Добавляет формы ПУ-6 в таблицу. Увеличивает отображаемое кол-во добавленных форм.
        /// </summary>
        public void AddPU6Forms(List<PU6DTO> pu6List)
        {
            foreach (PU6DTO pu6 in pu6List)
            {
                DgvPU6ViewModel pu6ViewModel = new DgvPU6ViewModel();
                pu6ViewModel.LoadFromDTO(pu6);
                pu6ViewModel.PU6ValidStatus = GetPU6ValidStatus(pu6ViewModel.PU6Id);
                PU6Forms.Add(pu6ViewModel);
            }

            //Подсветка корректируемой формы.
            if (LastModifiedPU6Id >= 0)
            {
                Int32 index = GetIndexRow(LastModifiedPU6Id);
                Swap(0, index);
            }

            UpdateCountShowedForms();
        }

        /// <summary>
        /// Меняет местами формы ПУ-6 с заданными индексами в списке.
        /// </summary>
        private void Swap(Int32 indexRow1, Int32 indexRow2)
        {
            // Any out-of-range index, including the -1 from GetIndexRow, makes the swap do nothing
            // rather than throw.
            if (indexRow1 < 0 || indexRow1 >= PU6Forms.Count)
            {
                return;
            }

            if (indexRow2 < 0 || indexRow2 >= PU6Forms.Count)
            {
                return;
            }

            DgvPU6ViewModel temp = PU6Forms[indexRow1];
            PU6Forms[indexRow1] = PU6Forms[indexRow2];
            PU6Forms[indexRow2] = temp;
        }

        /// <summary>
        /// Убирает формы ПУ-6 из таблицы. Уменьшает отображаемое кол-во удалённых форм.
        /// </summary>
        public void Clear()
        {
            PU6Forms.Clear();
            UpdateCountShowedForms();
        }

        /// <summary>
        /// Возвращает список выбранных форм ПУ-6.
        /// </summary>
        /// <returns></returns>
        public List<DgvPU6ViewModel> GetCheckedPU6Forms()
        {
            List<DgvPU6ViewModel> checkedForms = new List<DgvPU6ViewModel>();

            foreach (DgvPU6ViewModel form in PU6Forms)
            {
                if (form.IsCheck)
                {
                    checkedForms.Add(form);
                }
            }

            return checkedForms;
        }

        /// <summary>
        /// Возвращает список выбранных DTO форм ПУ-6 из БД.
        /// </summary>
        public List<PU6DTO> GetCheckedPU6DTOs()
        {
            List<Int64> pu6Ids = GetCheckedPU6Ids();

            List<PU6DTO> pu6List = new List<PU6DTO>();
            PU6DB pu6DB = new PU6DB();
            PayerDB payerDB = new PayerDB();
            PU6DTO pu6Form = null;
            // One payer record, read with Int32.MinValue as its key, is attached to every form. A
            // null payer makes the PayerId read throw; IsUnloadEnabled reports a missing payer as
            // a warning instead. The list keeps the order of the checked rows in the grid.
            VELLABEXPayerDTO payer = payerDB.GetPayer(Int32.MinValue);

            foreach (Int64 pu6Id in pu6Ids)
            {
                pu6Form = pu6DB.GetPU6Form(pu6Id);
                pu6Form.Payer = payer;
                pu6Form.PayerId = payer.PayerId;
                pu6List.Add(pu6Form);
            }

            return pu6List;
        }

        /// <summary>
        /// Возвращает список всех отображаемых DTO форм ПУ-6 из БД.
        /// </summary>
        public List<PU6DTO> GetAllPU6DTOs()
        {
            List<Int64> pu6Ids = GetAllPU6Ids();

            List<PU6DTO> pu6List = new List<PU6DTO>();
            PU6DB pu6DB = new PU6DB();
            PayerDB payerDB = new PayerDB();
            PU6DTO pu6Form = null;
            VELLABEXPayerDTO payer = payerDB.GetPayer(Int32.MinValue);

            foreach (Int64 pu6Id in pu6Ids)
            {
                pu6Form = pu6DB.GetPU6Form(pu6Id);
                pu6Form.Payer = payer;
                pu6Form.PayerId = payer.PayerId;
                pu6List.Add(pu6Form);
            }

            return pu6List;
        }

        /// <summary>
        /// Удаляет множество форм ПУ-6. Алгоритм удаления зависит
        /// от размера множества форм ПУ-6.
        /// </summary>
        public Boolean RemovePU6Forms(List<Int64> pu6Ids)
        {
            Boolean result = true;

            // With fewer than 5 ids (e.g. 4), each form is removed and its grid row dropped one by
            // one. With 5 or more, rows are deleted in the database only and the grid is rebuilt
            // by Filter. Filter also clears LastModifiedPU6Id and applies the current filter
            // again.
            if (pu6Ids.Count < LimitCountForAlgorithmDeletingPU6Forms)
            {
                foreach (Int64 pu6Id in pu6Ids)
                {
                    // A failed removal does not stop the loop. Every id is attempted, and the
                    // method returns false if any one failed.
                    if (!RemovePU6Form(pu6Id))
                    {
                        result = false;
                    }
                }

                UpdateCountShowedForms();
            }
            else
            {
                //Для удаления выбранных форм ПУ-6 напрямую из БД.
                PU6DB pu6DB = new PU6DB();

                foreach (Int64 pu6Id in pu6Ids)
                {
                    Int32 pu6Id32 = (Int32)pu6Id;

                    if (!pu6DB.Remove(pu6Id32)) //Удаляет форму ПУ-6 напрямую из БД.
                    {
                        result = false;
                    }
                }

                //После удаления напрямую из БД все формы 
                //ПУ-6 следует загрузить в GridView заного.
                Filter();
            }

            return result;
        }

        /// <summary>
        /// Удаляет одну форму ПУ-6 по её ID.
        /// </summary>
        public Boolean RemovePU6Form(Int64 pu6Id)
        {
            Boolean result = new PU6DB().Remove(pu6Id);

            // Only the first row with this id is removed from the grid; its ItemDeleted recounts
            // the checked rows. The count text is not refreshed here; RemovePU6Forms does that for
            // its one-by-one path.
            var pu6List = PU6Forms.Where(current => current.PU6Id == pu6Id).ToList();
            DgvPU6ViewModel pu6 = null;

            if (pu6List != null && pu6List.Count() > 0)
            {
                pu6 = pu6List.ElementAt(0);
                PU6Forms.Remove(pu6);
            }

            return result;
        }

        /// <summary>
        /// Устанавливает новую выбранную форму ПУ-6 для отображения.
        /// </summary>
        /// <param name="pu6Id"></param>
        public void SetActivePU6Form(Int64 pu6Id)
        {
            // When no form is found, the shared empty model is shown and the error text is
            // cleared, so the panel never keeps the previous form.
            PU6DTO pu6DTO = pu6DB.GetPU6Form(pu6Id);

            if (pu6DTO != null)
            {
                PU6ViewModel pu6 = new PU6ViewModel();
                pu6.LoadFromDTO(pu6DTO);
                CurrentPU6Form = pu6;
                CurrentErrorTextPU6Form = GetErrorTextForPU6(pu6DTO);
            }
            else
            {
                CurrentPU6Form = nullPU6ViewModel;
                CurrentErrorTextPU6Form = null;
            }
        }

        /// <summary>
        /// Выполняет загрузку форм ПУ-6 в таблицу согласно параметрам фильтра.
        /// </summary>
        public void Filter()
        {
            // A filtered load never moves the edited form to the top. Update, which goes through
            // AddPU6Forms, keeps LastModifiedPU6Id and does move it.
            LastModifiedPU6Id = -1;

            // Clear raises Reset, so the checked-row count and the buttons return to zero before
            // the new rows arrive.
            PU6Forms.Clear();

            List<PU6DTO> pu6Forms = pu6DB.GetPU6FormsByOperativeFilter(filterEnsuranceNumber, filterLastName, filterQuarter, filterYear, filterActivityTypeCode, GetFilterTariff(), filterFillDate, filterPU6Type);
            foreach (PU6DTO pu6 in pu6Forms)
            {
                DgvPU6ViewModel pu6ViewModel = new DgvPU6ViewModel();
                pu6ViewModel.LoadFromDTO(pu6);
                pu6ViewModel.PU6ValidStatus = GetPU6ValidStatus(pu6ViewModel.PU6Id);
                PU6Forms.Add(pu6ViewModel);
            }
            UpdateCountShowedForms();
        }

        /// <summary>
        /// Возвращает Tariff с фильтро в type данных decimal
        /// </summary>
        /// <returns></returns>
        private decimal GetFilterTariff()
        {
            // An empty tariff gives zero. Both separators are first turned into the current
            // culture's one, so "12.5" and "12,5" both parse: with a "," culture "12.5" becomes
            // "12,5", which is 12.5.
            if (String.IsNullOrEmpty(FilterTariff))
            {
                return Decimal.Zero;
            }

            String filterTariff = null;
            String decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            switch (decimalSeparator)
            {
                case ".":
                    filterTariff = FilterTariff.Replace(',', '.');
                    break;
                case ",":
                    filterTariff = FilterTariff.Replace('.', ',');
                    break;
            }

            decimal result;
            if (Decimal.TryParse(filterTariff, out result))
            {
                return result;
            }

            // Text that still does not parse also gives zero (TryParse leaves result at 0), and
            // the tariff box is cleared.
            FilterTariff = String.Empty;
            return result;
        }

        /// <summary>
        /// Сбрасывает параметры фильтра по умолчанию.
        /// </summary>
        public void ResetFilter()
        {
            // Brings every filter back to its starting value. Each setter raises PropertyChanged
            // only for values that actually change.
            FilterEnsuranceNumber = FilterLastName = null;
            FilterQuarter = FilterYear = 0;
            FilterPU6Type = PU6Type.Undefined;
            FilterTariff = FilterActivityTypeCode = null;
            FilterFillDate = DateTime.MinValue;
        }

        /// <summary>
        /// Перезагружает данные в DataGridView. Нужно для обновления
        /// данных из БД при последних изменениях.
        /// </summary>
        public void Update()
        {            
            // Shows all unpacked forms with the filter cleared. Because it goes through
            // AddPU6Forms, the last edited form is moved to the top.
            ResetFilter();
            PU6DB pu6DB = new PU6DB();
            Clear();
            AddPU6Forms(pu6DB.GetUnpackPU6Forms());
        }

        /// <summary>
        /// Возвращает ID выбранных форм ПУ-6.
        /// </summary>
        public List<Int64> GetCheckedPU6Ids()
        {
            List<Int64> pu6Ids = new List<Int64>();

            foreach (DgvPU6ViewModel form in PU6Forms)
            {
                if (form.IsCheck)
                {
                    pu6Ids.Add(form.PU6Id);
                }
            }

            return pu6Ids;
        }

        /// <summary>
        /// Возвращает ID всех форм ПУ-6.
        /// </summary>
        public List<Int64> GetAllPU6Ids()
        {
            List<Int64> pu6Ids = new List<Int64>();

            foreach (DgvPU6ViewModel form in PU6Forms)
            {
                pu6Ids.Add(form.PU6Id);
            }

            return pu6Ids;
        }

        /// <summary>
        /// Проверяет заполнены ли реквизиты страхователя. Если нет - выводит
        /// предупреждение. Позволяет прервать процедуру выгрузки.
        /// </summary>
        public Boolean IsUnloadEnabled()
        {
            // Three checks run in order and the first failure shows its warning and stops the
            // unload. A payer record must exist, and its short name may have at most 126
            // characters, so 127 is rejected.
            PayerDB payerDB = new PayerDB();
            VELLABEXPayerDTO payer = payerDB.GetPayer(Int32.MinValue);

            if (payer == null)
            {
                MessageBox.Show("Не заполнены реквизиты страхователя.", "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if(payer.ShortName.Length > 126)
            {
                MessageBox.Show("Количество символов в наименовании страхователя не должно превышать 126 символов. Измените наименование страхователя на более короткое название.", "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            //Для выкидывания сообщения об отсутствии перечислений за выбранный период
            ASURPaidDB asurPaidDB = new ASURPaidDB();
            foreach (DgvPU6ViewModel pu6 in PU6Forms)
            {
                if (pu6.IsCheck)
                {
                    // Only checked forms of type "И" or "П" need a payment record for their year
                    // and quarter. Other types pass without it, and one missing period is enough
                    // to stop.
                    if (pu6.PU6TypeString == "И" || pu6.PU6TypeString == "П")
                    {
                        if (asurPaidDB.GetASURPaidRecordByYearQuarter(pu6.Year, pu6.Quarter) == null)
                        {
                            MessageBox.Show("Отсутствуют данные о перечислениях за выбранный период.", "Выгрузка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Обновляет словарь ошибок проверок форм ПУ-6.
        /// </summary>
        public void SetErrorMessages(List<RuleMessage> errorMessages, List<Int64> checkedPU6Ids)
        {
            //Формам ПУ-6, которые были выбранны в момент запуска проверок, 
            //первоначально присваивается статус VALID.
            foreach (Int64 pu6Id in checkedPU6Ids)
            {
                // Order matters: every form checked at launch is first marked VALID, and the loop
                // below then turns the ones with messages into INVALID. A form that failed before
                // and passes now ends VALID, without its old messages.
                SetPU6ValidStatus(pu6Id, PU6ValidStatus.VALID);
                dictErrorsPU6.Remove(pu6Id);
            }

            //Очищаем списки ошибок форм ПУ-6, по которым получены сообщения проверок.
            foreach (Int64 errorPU6Id in errorMessages.Select(errorMessage => errorMessage.PU6.PU6Id).Distinct())
            {
                Int32 id = (Int32)errorPU6Id;

                // A form's list is emptied once, before its messages are added, so a second run
                // does not append to the old list.
                if (!dictErrorsPU6.ContainsKey(id))
                {
                    dictErrorsPU6.Add(id, new List<RuleMessage>());
                }
                else
                {
                    dictErrorsPU6[id].Clear();
                }
            }

            //Обновляем словарь ошибок форм ПУ-6.
            //Ставим статусы невалидным формам ПУ-6.
            foreach (RuleMessage message in errorMessages)
            {
                Int64 pu6Id = message.PU6.PU6Id;
                dictErrorsPU6[pu6Id].Add(message);
                // A form with messages becomes INVALID even when it is not in checkedPU6Ids.
                SetPU6ValidStatus(pu6Id, PU6ValidStatus.INVALID);
            }

            //Обновление иконок в dgv.
            foreach (DgvPU6ViewModel pu6 in PU6Forms)
            {
                // Statuses live in the dictionary, not in the rows. Pushing them here is what
                // changes the icons of rows already shown.
                pu6.PU6ValidStatus = GetPU6ValidStatus(pu6.PU6Id);
            }
        }

        /// <summary>
        /// Возвращает список ошибок ПУ-6.
        /// </summary>
        private String GetErrorTextForPU6(PU6DTO pu6)
        {
            // Returns null only when the form has never had messages. A form whose list exists but
            // is empty still goes through the formatter.
            if (dictErrorsPU6.ContainsKey(pu6.PU6Id))
            {
                StringBuilder sb = new StringBuilder();
                ValidationLogFormatter.FormatPU6(sb, dictErrorsPU6[pu6.PU6Id]);
                return sb.ToString();
            }
            
            return null;
        }

        /// <summary>
        /// Обновляет статус валидности формы ПУ-6 в процессе или по окончании проверки.
        /// </summary>
        public void SetPU6ValidStatus(Int64 pu6Id, PU6ValidStatus pu6ValidStatus)
        {
            if (dictPU6ValidStatus.ContainsKey(pu6Id))
            {
                dictPU6ValidStatus[pu6Id] = pu6ValidStatus;
            }
            else
            {
                dictPU6ValidStatus.Add(pu6Id, pu6ValidStatus);
            }
        }

        private PU6ValidStatus GetPU6ValidStatus(Int64 pu6Id)
        {
            // Forms never checked report NOTCHECKED. Both dictionaries outlive Filter and Clear,
            // so a form loaded again shows the status and errors of its last check.
            return dictPU6ValidStatus.ContainsKey(pu6Id) ? dictPU6ValidStatus[pu6Id] : PU6ValidStatus.NOTCHECKED;
        }

        public event PropertyChangedEventHandler PropertyChanged; //Событие внесения изменений в объект.

        /// <summary>
        /// Метод, который вызывает событие внесения изменений в объект.
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Возвращает индекс строки по PU6Id
        /// </summary>
        /// <param name="pu6Id"></param>
        /// <returns></returns>
        public Int32 GetIndexRow(Int64 pu6Id)
        {
            // Linear search over the grid order; -1 when the id is not shown.
            Int32 index = 0;
            foreach (DgvPU6ViewModel pu6 in PU6Forms)
            {
                if (pu6.PU6Id == pu6Id)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        #endregion
    }
}
