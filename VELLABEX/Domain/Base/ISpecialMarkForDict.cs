/*
 * Declares a source of the special-mark resolution strings for a dictionary.
 */
using System.Collections.Generic;

namespace VELLABEX.Domain.Base
{

    public interface ISpecialMarkForDict
    {
        List<string> GetSpecialMarksResolution();
    }
}
