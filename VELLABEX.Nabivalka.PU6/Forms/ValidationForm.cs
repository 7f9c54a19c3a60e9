/*
 * Runs a check through a ValidationViewModel supplied by the caller and copies its state into the
 * controls by hand. The constructor hands the view model the two pack status images, then fills
 * the title, total and counters, and subscribes to its changes. Start sets isRunning. isRunning is
 * cleared when PrintEnabled turns true, or when closing cancels a running check. The handler is
 * removed in FormClosed, so the passed-in view model stops calling into a closed form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Контроль форм ПУ-6 или пачки: ход проверки, счётчики, сообщения об ошибках и их печать
    /// </summary>
    public partial class ValidationForm : Form
    {
        private readonly ValidationViewModel viewModel;

        /// <summary>
        /// Проверка запущена и ещё не закончена
        /// </summary>
        private bool isRunning;

        public ValidationForm(ValidationViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            // The images are created here and handed over; the form keeps no reference to them.
            viewModel.SetStatusPackImages(StatusImages.Create(PU6ValidStatus.VALID), StatusImages.Create(PU6ValidStatus.INVALID));
            Text = viewModel.TitleName;
            // Total is written only once, because the handler has no case for it.
            lblTotal.Text = viewModel.Total.ToString();
            ShowCounters();
            pbStatusPack.Visible = viewModel.VisibleStatusPack;
            btnPrint.Enabled = viewModel.PrintEnabled;
            viewModel.PropertyChanged += viewModel_PropertyChanged;
        }

        /// <summary>
        /// The view model notifies from the worker's progress on the UI thread; the controls are set here
        /// rather than bound, because Mono's bindings do not follow INotifyPropertyChanged.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names not listed below are ignored.
            switch (e.PropertyName)
            {
                case "TitleName":
                    Text = viewModel.TitleName;
                    break;
                case "Done":
                case "Errors":
                case "Progress":
                    ShowCounters();
                    break;
                case "ErrorsText":
                    tbErrors.Text = viewModel.ErrorsText;
                    break;
                case "VisibleStatusPack":
                    pbStatusPack.Visible = viewModel.VisibleStatusPack;
                    break;
                case "StatusPackImage":
                    pbStatusPack.Image = viewModel.StatusPackImage;
                    break;
                case "PrintEnabled":
                    btnPrint.Enabled = viewModel.PrintEnabled;
                    // Печать разрешается только в конце полной проверки
                    if (viewModel.PrintEnabled)
                        isRunning = false;
                    break;
            }
        }

        private void ShowCounters()
        {
            lblDone.Text = viewModel.Done.ToString();
            lblErrors.Text = viewModel.Errors.ToString();
            // ProgressBar.Value throws if it falls outside Minimum..Maximum, which keep their
            // defaults of 0..100 here, so Progress must stay within that range.
            progressBar.Value = viewModel.Progress;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // The start button is never enabled again in this form, so each form instance runs one
            // check.
            btnStart.Enabled = false;
            isRunning = true;
            viewModel.Start();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            viewModel.Print();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void ValidationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel is sent only while a check is running. After a finished check, PrintEnabled
            // has already cleared isRunning.
            if (isRunning)
            {
                isRunning = false;
                viewModel.Cancel();
            }
        }

        private void ValidationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            viewModel.PropertyChanged -= viewModel_PropertyChanged;
        }
    }
}
