/*
 * Checks PU-6 forms on a BackgroundWorker, either a plain list of forms or a pack, where
 * pack-level data is checked first. The view is kept informed through property change
 * notifications. Start creates and runs the worker once. Validate runs on the worker thread,
 * updates counters and result properties, and then calls ReportProgress with a code from 0 to 3
 * that tells the ProgressChanged handler which notifications to raise. SetStatusPackImages must be
 * called before validation ends, otherwise the result image is set to null. When the run finishes,
 * PrintEnabled becomes true and Print builds rows from ErrorMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using VELLABEX.Domain.PU6.BLL;
using ValidationRule = VELLABEX.Domain.PU6.BLL.ValidationRule;
using ValidationRuleSet = VELLABEX.Domain.PU6.BLL.ValidationRuleSet;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.Printing;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
  public class ValidationViewModel : ViewModelBase
  {
    public int Total { get; set; }

    public int Done { get; set; }

    public int Errors { get; set; }

    private string titleName;

    public int Progress { get; set; }

    public string ErrorsText { get; set; }

    public string TitleName
    {
      get
      {
        return titleName;
      }
      set
      {
        if (TitleName != value)
        {
          titleName = value;
          NotifyPropertyChanged("TitleName");
        }
      }
    }

    /// <summary>
    /// Активность кнопки печати
    /// </summary>
    public bool PrintEnabled { get; set; }

    private bool visibleStatusPack;

    /// <summary>
    /// Видимость изображения статуса проверки пачки
    /// </summary>
    public bool VisibleStatusPack
    {
      get
      {
        return visibleStatusPack;
      }
      set
      {
        if (VisibleStatusPack != value)
        {
          visibleStatusPack = value;
          NotifyPropertyChanged("VisibleStatusPack");
        }
      }
    }

    /// <summary>
    /// Проверяется ли пачка
    /// </summary>
    private bool isCheckPack = false;

    Image successStatusPackImage;
    Image errorStatusPackImage;
    /// <summary>
    /// Иконка статуса проверки пачки
    /// </summary>
    public Image StatusPackImage { get; set; }

    public List<ValidationRule.RuleMessage> ErrorMessages { get; set; }


    /// <summary>
    /// Создание модели для проверки форм ПУ6
    /// </summary>
    /// <param name="pu6List">Сформиованные ПУ-6 за весь период</param>
    public ValidationViewModel(List<PU6DTO> pu6List)
    {
      PrintEnabled = false;
      // PrintEnabled is an auto-property without its own notification, so the change is announced
      // by hand here and in the pack constructor.
      NotifyPropertyChanged("PrintEnabled");
      TitleName = "Контроль форм ПУ-6";
      isCheckPack = false;
      VisibleStatusPack = false;
      Total = pu6List.Count;
      this.pu6List = pu6List;
    }

    /// <summary>
    /// Создание модели для проверки пачки формы ПУ-6
    /// </summary>
    /// <param name="packDTO"></param>
    public ValidationViewModel(PackDTO packDTO)
    {
      PrintEnabled = false;
      NotifyPropertyChanged("PrintEnabled");
      TitleName = "Контроль пачки форм ПУ-6";
      isCheckPack = true;
      VisibleStatusPack = true;
      this.packDTO = packDTO;
      Total = packDTO.PU6Forms.Count;
      pu6List = packDTO.PU6Forms;
    }


    public void Start()
    {
      // While a worker exists, further calls do nothing. After Cancel clears the field, the next
      // call starts a fresh run.
      if (validationWorker == null)
      {
        validationWorker = new BackgroundWorker()
        {
          WorkerSupportsCancellation = true
        };
        validationWorker.DoWork += Validate;
        validationWorker.WorkerReportsProgress = true;
        // The reported value is a message code, not a percentage. Code 0 means counters, 1 the
        // error text, 2 the status image and 3 print availability. BackgroundWorker raises this
        // event on the context that called RunWorkerAsync, so the notifications reach the view on
        // that thread.
        validationWorker.ProgressChanged += (sender, e) =>
        {
          if (e.ProgressPercentage == 0)
          {
            NotifyPropertyChanged("Done");
            NotifyPropertyChanged("Errors");
            NotifyPropertyChanged("Progress");
          }
          if (e.ProgressPercentage == 1)
          {
            NotifyPropertyChanged("ErrorsText");
          }
          if (e.ProgressPercentage == 2)
          {
            NotifyPropertyChanged("StatusPackImage");
          }
          if (e.ProgressPercentage == 3)
          {
            NotifyPropertyChanged("PrintEnabled");
          }

        };
        validationWorker.RunWorkerAsync();
      }
    }

    public void Cancel()
    {
      // CancelAsync only sets CancellationPending. Validate checks it before the pack check and
      // before each form, so the form being checked still finishes.
      validationWorker.CancelAsync();
      validationWorker = null;
    }

    private List<PU6DTO> pu6List;

    private BackgroundWorker validationWorker;

    private PackDTO packDTO;


    /// <summary>
    /// Основной метод проверки обработки
    /// </summary>
    /// <param name="sender"></param>
    public void Validate(object sender, DoWorkEventArgs e)
    {
      var context = new PU6ValidationContext(
        new SpecialMarkDB(),
        new ActivityTypeCodeDB(),
        new ProfessionDB(),
        new ProfessionDetailDB(),
        new VELLABEXRowDB(),
        new AverageSalaryDB(),
        new PersonDB(),
        new Version(3, 0));
      var payerDTO = new PayerDB().GetPayer(int.MinValue);
      // A missing payer is treated as if the registration and liquidation date check were turned
      // off.
      var isCheckRegAndLiqDates = payerDTO != null && payerDTO.IsCheckRegAndLiqDates;
      var validator = new PU6Validator(context, new ValidationRuleSet.RuleSetNabivalka(isCheckRegAndLiqDates));
      Done = 0;
      Errors = 0;
      // Only in pack mode is the pack checked on its own first, and then its forms go through the
      // same per-form loop.
      if (isCheckPack)
      {
        VisibleStatusPack = true;
        //Проверка только пачки
        if ((sender as BackgroundWorker).CancellationPending) return;
        validator.CheckOnlyPackWithoutPU6Forms(packDTO);
      }
      foreach (var pu6 in pu6List)
      {
        if ((sender as BackgroundWorker).CancellationPending) return;
        pu6.ChangePU6TypeAccordingServer();
        if (!validator.Check(pu6))
        {
          Errors++;
        }
        Done++;
        // Integer percentage, e.g. 1 of 3 done gives 33. Total is never zero here, because with an
        // empty list the loop body does not run.
        Progress = Done * 100 / Total;
        (sender as BackgroundWorker).ReportProgress(0);
      }

      ErrorMessages = validator.ErrorMessages;

      if (validator.ErrorMessages.Count > 0)
      {
        // A placeholder text is shown first because building the full log text with
        // ValidationLogFormatter can take a while.
        ErrorsText = "Формирование сообщений об ошибках";
        (sender as BackgroundWorker).ReportProgress(1);

        ErrorsText = ValidationLogFormatter.GetSimpleText(validator);
        (sender as BackgroundWorker).ReportProgress(1);

        StatusPackImage = errorStatusPackImage;
        (sender as BackgroundWorker).ReportProgress(2);
      }
      else
      {
        ErrorsText = "";
        (sender as BackgroundWorker).ReportProgress(1);

        // The success image is shown when the validator collected no messages at all, counting
        // both pack-level and per-form messages.
        StatusPackImage = successStatusPackImage;
        (sender as BackgroundWorker).ReportProgress(2);
      }
      // Set last, so printing becomes available only after ErrorMessages and the result text are
      // set.
      PrintEnabled = true;
      (sender as BackgroundWorker).ReportProgress(3);
    }


    /// <summary>
    /// Установка изображений статуса пачки
    /// </summary>
    /// <param name="successStatus"></param>
    /// <param name="errorStatus"></param>
    public void SetStatusPackImages(Image successStatus, Image errorStatus)
    {
      successStatusPackImage = successStatus;
      errorStatusPackImage = errorStatus;
    }

    /// <summary>
    /// Печать результатов проверки
    /// </summary>
    public void Print()
    {

      var printRows = new List<ValidationResultPrintRow>();
      // ErrorMessages is set only at the end of Validate, so Print needs a run that has finished.
      foreach (var error in ErrorMessages)
      {
        var pu6 = error.PU6;
        printRows.Add(new ValidationResultPrintRow(pu6.EnsuranceNum,
                                                   pu6.LName,
                                                   pu6.FName,
                                                   pu6.MName,
                                                   error.Text));
      }

      // The counters printed are the ones from the last run, including a run stopped by
      // cancellation.
      Printer.Print(printRows, Total, Done, Errors);
    }
  }
}
