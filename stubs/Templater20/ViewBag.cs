// Small working replacement for the outside Templater20 engine, written from this project's templates.
using System.Collections.Generic;

namespace Templater20
{
    /// <summary>
    /// Named values for one Render call; a template reaches them by name in {{ }} and {% %}.
    /// </summary>
    public class ViewBag
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public object this[string name]
        {
            get
            {
                object value;
                Values.TryGetValue(name, out value);
                return value;
            }
            set { Values[name] = value; }
        }
    }
}
