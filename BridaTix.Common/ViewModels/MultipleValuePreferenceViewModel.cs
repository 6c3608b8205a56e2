/*
 * Models a keyed preference in multiple-value mode and exposes its values as a string list.
 */
namespace BridaTix.Common.ViewModels
{
    using System.Collections.Generic;

    public class MultipleValuePreferenceViewModel : PreferenceValueViewModel, IMultipleValuePreference
    {
        public MultipleValuePreferenceViewModel(string key)
            : base(multipleValue: true, key: key)
        {
        }

        /// <summary>
        /// No list is kept here; each get and set is passed through to the base helpers.
        /// </summary>
        public List<string> Values { get => this.GetValues(); set => this.SetValues(value); }
    }
}
