/*
 * Walks WinForms control trees to find, clear or refresh data bindings, matching them by the name
 * of the bound data-source field.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Utils
{
    public class MVVMHelper
    {
        /// <summary>
        /// Searches the form and all its descendants depth-first, parents before children. It
        /// returns the first control with a binding to a field of that name, whatever the data
        /// source, or null when there is none.
        /// </summary>
        public static Control FindBindingControl(Control form, string viewModelPropertyName)
        {
            List<Control> allControls = new List<Control>();
            EnumerateControls(form, allControls);
            foreach (Control c in allControls)
            {
                if (IsExistBindableProperty(c, viewModelPropertyName))
                {
                    return c;
                }
            }
            return null;
        }

        public static void RemoveAllInnerDatabindings(Control control)
        {
            List<Control> allControls = new List<Control>();
            EnumerateControls(control, allControls);
            // The starting control is taken out of the list, so its own bindings survive and only
            // those of its descendants are cleared.
            allControls.Remove(control);
            foreach (Control descendant in allControls)
            {
                descendant.DataBindings.Clear();
            }
        }

        /// <summary>
        /// Mono's bindings do not follow INotifyPropertyChanged, so the fields of the parent's controls bound to
        /// a changed property of the data source are read again. The text being typed in the focused field is left as it is.
        /// </summary>
        public static void ReadBindings(Control parent, object dataSource, string propertyName)
        {
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                {
                    // A binding is refreshed only when both the data source object and the field
                    // name match.
                    if (binding.DataSource == dataSource && binding.BindingMemberInfo.BindingField == propertyName
                        && !(binding.PropertyName == "Text" && control.Focused))
                        binding.ReadValue();
                }
                // Recursion reaches controls nested inside containers at any depth.
                ReadBindings(control, dataSource, propertyName);
            }
        }

        /// <summary>
        /// Fills the list in pre-order: the control first, then each child subtree in Controls
        /// order.
        /// </summary>
        private static void EnumerateControls(Control control, List<Control> allControls)
        {
            allControls.Add(control);
            if (control.HasChildren)
            {
                foreach (Control childControl in control.Controls)
                {
                    EnumerateControls(childControl, allControls);
                }
            }
        }

        private static bool IsExistBindableProperty(Control c, string viewModelPropertyName)
        {
            foreach (Binding bind in c.DataBindings)
            {
                if (bind.BindingMemberInfo.BindingField == viewModelPropertyName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
