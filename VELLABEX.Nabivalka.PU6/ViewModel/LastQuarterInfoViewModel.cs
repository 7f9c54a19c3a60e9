/*
 * Loads summary figures for one quarter through LastQuarterInfoDB and exposes them as display
 * strings for data binding, together with three filter selections (year, quarter, tariff) and the
 * lists they are picked from. The constructor fills the year and tariff lists from the database,
 * uses the fixed quarters 1–4, and preselects the filter year and quarter from the first loaded
 * result. Calculate reloads the figures with the current filter values. The display properties
 * read the reloaded data on the next get, but Calculate raises no change notification, so the
 * caller must refresh the bindings afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL;
using System;
using System.Globalization;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
  internal class LastQuarterInfoViewModel : ViewModelBase
  {
    /// <summary>
    /// Null until a query returns data; every display property then yields an empty string.
    /// </summary>
    private LastQuarterInfo lastQuarterInfo;
    #region Данные таблицы
    public string Year
    {
      get
      {
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.Year.ToString(CultureInfo.InvariantCulture);
      }
    }
    public string Quarter
    {
      get
      {
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.Quarter.ToString(CultureInfo.InvariantCulture);
      }
    }
    /// <summary>
    /// Shows the selected filter tariff, not a value from the loaded data, and only once data is
    /// loaded. For example, filter 12.5 gives "12.5" with the current culture's decimal separator,
    /// and filter 0 gives an empty string.
    /// </summary>
    public string Tariff
    {
      get
      {
        if (lastQuarterInfo != null)
        {
          return FilterTariff == 0 ? string.Empty : FilterTariff.ToString("f1");
        }

        return string.Empty;
      }
    }
    public string FormsCount
    {
      get
      {
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.FormsCount.ToString(CultureInfo.InvariantCulture);
      }
    }
    public string PaymentSum
    {
      get
      {
        // Unlike the year, quarter and form count, the sums are formatted with the current
        // culture.
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.PaymentSum.ToString();
      }
    }
    public string ContributionSum
    {
      get
      {
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.ContributionSum.ToString();
      }
    }
    public string Contribution
    {
      get
      {
        return lastQuarterInfo == null ? string.Empty : lastQuarterInfo.Contribution.ToString();
      }
    }
    #endregion

    public BindingList<QuarterViewModel> QuarterDataSource { get; set; }
    readonly List<int> quarters = new List<int> { 1, 2, 3, 4 };
    private int filterQuarter;
    /// <summary>
    /// The setter raises a notification only when the value actually changes, so setting the same
    /// value again does nothing.
    /// </summary>
    public int FilterQuarter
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

    public BindingList<YearViewModel> YearDataSource { get; set; }
    private List<int> years = new List<int>();
    private int filterYear;
    public int FilterYear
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

    public BindingList<TariffViewModel> TariffDataSource { get; set; }
    List<decimal> tariffs = new List<decimal>();
    private decimal filterTariff;
    public decimal FilterTariff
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

    public LastQuarterInfoViewModel()
    {
      var db = new LastQuarterInfoDB();
      lastQuarterInfo = db.GetLastQuarterInfo();
      years = db.GetYearsInOperativeTab();
      YearDataSource = new BindingList<YearViewModel>();
      foreach (var item in years)
      {
        YearDataSource.Add(new YearViewModel() { Year = item });
      }
      QuarterDataSource = new BindingList<QuarterViewModel>();
      foreach (var item in quarters)
      {
        QuarterDataSource.Add(new QuarterViewModel() { Quarter = item });
      }
      TariffDataSource = new BindingList<TariffViewModel>();
      // A leading 0 entry, shown as an empty string by TariffViewModel.ToString, comes before the
      // real tariffs so the list offers a blank choice.
      TariffDataSource.Add(new TariffViewModel() { Tariff = 0 });
      tariffs = db.GetTariffsInOperativeTab();
      foreach (var item in tariffs)
      {
        TariffDataSource.Add(new TariffViewModel() { Tariff = item });
      }

      // With no loaded data the year and quarter filters stay at 0, which matches no entry in the
      // lists.
      if (lastQuarterInfo != null)
      {
        FilterYear = lastQuarterInfo.Year;
        FilterQuarter = lastQuarterInfo.Quarter;
      }
    }

    /// <summary>
    /// Passes all three filters, including a tariff of 0 when the blank entry is selected.
    /// </summary>
    public void Calculate()
    {
      var db = new LastQuarterInfoDB();
      lastQuarterInfo = db.GetLastQuarterInfo(FilterYear, FilterQuarter, FilterTariff);
    }
  }

  /// <summary>
  /// A list item for one tariff whose equality and hash depend only on the tariff value, so
  /// separate instances with the same value match in lists and selections.
  /// </summary>
  public class TariffViewModel
  {
    public decimal Tariff { get; set; }
    public TariffViewModel() { }
    public TariffViewModel(decimal tariff)
    {
      Tariff = tariff;
    }
    public override string ToString()
    {
      // Zero and negative tariffs show as an empty string, and positive ones use one decimal
      // place, e.g. 7 becomes "7.0".
      return Tariff > 0 ? Tariff.ToString("f1") : string.Empty;
    }

    protected bool Equals(TariffViewModel other)
    {
      return Tariff.Equals(other.Tariff);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // Objects of a different runtime type, including subclasses, never compare equal.
      if (obj.GetType() != GetType()) return false;
      return Equals((TariffViewModel)obj);
    }

    public override int GetHashCode()
    {
      // Hashes the same value that Equals compares, keeping hash-based lookups consistent.
      return Tariff.GetHashCode();
    }
  }

  public class TariffViewModelWrap
  {
    public TariffViewModel Tariff { get; set; }
    public TariffViewModelWrap(TariffViewModel tariff)
    {
      Tariff = tariff;
    }
    public TariffViewModelWrap(decimal tariff)
    {
      Tariff = new TariffViewModel(tariff);
    }
    /// <summary>
    /// Shows the same text as the wrapped tariff item.
    /// </summary>
    public override string ToString()
    {
      return Tariff.ToString();
    }
  }
}
