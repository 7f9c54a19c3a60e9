using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Выпадающий список над списком модели: показывает элементы их текстом, выбор привязан к свойству модели по значению
    /// </summary>
    internal static class ComboBoxBinding
    {
        public static void Bind(ComboBox comboBox, object dataSource, string valueMember, object viewModel, string propertyName)
        {
            comboBox.FormattingEnabled = true;
            comboBox.Format += (sender, e) => e.Value = e.ListItem.ToString();
            comboBox.DataSource = dataSource;
            comboBox.ValueMember = valueMember;
            comboBox.DataBindings.Add("SelectedValue", viewModel, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
