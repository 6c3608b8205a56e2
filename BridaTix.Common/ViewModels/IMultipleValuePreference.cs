/*
 * A preference holding a list of values on top of the shared preference fields.
 */
using System.Collections.Generic;

namespace BridaTix.Common.ViewModels
{
    public interface IMultipleValuePreference : IPreference
    {
        List<string> Values { get; set; }
    }
}
