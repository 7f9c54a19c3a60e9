using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.Utils;
using VELLABEX.Nabivalka.PU6.ViewModel;

namespace VELLABEX.Nabivalka.PU6.FormationPU6
{
    /// <summary>
    /// Базовая форма шага формирования ПУ-6: панель содержимого и кнопки Назад / Далее / Отмена
    /// </summary>
    public partial class FormationPU6StepForm : Form
    {
        protected PU6ViewModel viewModel;

        /// <summary>
        /// Обработчики шагов сами закрывают форму; пока они работают, закрытие разрешено.
        /// </summary>
        private bool isStepEventRunning;

        public event EventHandler NextStep;
        public event EventHandler BackStep;
        public event EventHandler Cancel;

        public FormationPU6StepForm()
        {
            InitializeComponent();
        }

        public bool BackStepEnabled
        {
            get { return btnBack.Enabled; }
            set { btnBack.Enabled = value; }
        }

        public string NextStepButtonText
        {
            get { return btnNext.Text; }
            set { btnNext.Text = value; }
        }

        /// <summary>
        /// Привязка ViewModel к представлению
        /// </summary>
        public virtual void Bind(PU6ViewModel viewModel)
        {
            this.viewModel = viewModel;
            viewModel.PropertyChanged += viewModel_PropertyChanged;
        }

        /// <summary>
        /// Mono's bindings do not follow INotifyPropertyChanged, so the fields bound to a changed property
        /// are read again. The text being typed in the focused field is left as it is.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            MVVMHelper.ReadBindings(mainPanel, viewModel, e.PropertyName);
        }

        /// <summary>
        /// Обновить отображение ошибок модели: у каждого привязанного поля - ошибки его свойств
        /// </summary>
        public virtual void UpdateErrors()
        {
            UpdateBindingErrors(mainPanel);
        }

        private void UpdateBindingErrors(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                var errors = new List<string>();
                foreach (Binding binding in control.DataBindings)
                {
                    var errorInfo = binding.DataSource as IDataErrorInfo;
                    string error = errorInfo != null ? errorInfo[binding.BindingMemberInfo.BindingField] : null;
                    if (!string.IsNullOrEmpty(error))
                        errors.Add(error);
                }
                if (control.DataBindings.Count > 0)
                    errorProvider.SetError(control, string.Join(Environment.NewLine, errors.ToArray()));
                UpdateBindingErrors(control);
            }
        }

        /// <summary>
        /// Текст всех ошибок модели
        /// </summary>
        public virtual string GetAllErrors()
        {
            var editViewModel = viewModel as EditPU6ViewModel;
            return editViewModel != null ? editViewModel.GetAllErrors() : string.Empty;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // A grid cell being edited gives its value to the view model before the step check.
            ForEachGrid(mainPanel, grid => grid.EndEdit());
            RaiseStepEvent(NextStep);
        }

        private static void ForEachGrid(Control parent, Action<DataGridView> action)
        {
            foreach (Control control in parent.Controls)
            {
                var grid = control as DataGridView;
                if (grid != null)
                    action(grid);
                ForEachGrid(control, action);
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            RaiseStepEvent(BackStep);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            RaiseStepEvent(Cancel);
        }

        private void RaiseStepEvent(EventHandler handler)
        {
            if (handler == null)
                return;
            isStepEventRunning = true;
            try
            {
                handler(this, EventArgs.Empty);
            }
            finally
            {
                isStepEventRunning = false;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Mono raises Activated only under a window manager that reports the active window, so a
            // shown step is prepared as activated in any case.
            OnActivated(EventArgs.Empty);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The view model outlives the step, so a closed step stops following it.
            if (viewModel != null)
                viewModel.PropertyChanged -= viewModel_PropertyChanged;
            MVVMHelper.RemoveAllInnerDatabindings(mainPanel);
            ForEachGrid(mainPanel, grid => grid.DataSource = null);
            base.OnFormClosed(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing by the title bar is treated as the Cancel button, so the wizard asks before it
            // ends instead of going on to the next step.
            if (!isStepEventRunning && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                BeginInvoke(new MethodInvoker(() => RaiseStepEvent(Cancel)));
            }
            base.OnFormClosing(e);
        }
    }
}
