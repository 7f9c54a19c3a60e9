using System.Windows.Forms;
using VELLABEX.Nabivalka.PU6.Utils;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Mono's bindings do not follow INotifyPropertyChanged, so the control bound to a changed property
    /// reads it again. The text being typed in the focused field is left as it is.
    /// </summary>
    internal static class BindingReader
    {
        public static void ReadBinding(Control form, string propertyName)
        {
            Control control = MVVMHelper.FindBindingControl(form, propertyName);
            if (control == null)
                return;
            foreach (Binding binding in control.DataBindings)
            {
                if (binding.BindingMemberInfo.BindingField == propertyName
                    && !(binding.PropertyName == "Text" && control.Focused))
                    binding.ReadValue();
            }
        }
    }
}
