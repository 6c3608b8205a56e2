/*
 * View models for a server preference. The base class keeps a key, scope flags and a list of
 * string values. The single-value subclass exposes the first entry of that list as Value.
 */
using System.Collections.Generic;
using System.Linq;

namespace BridaTix.Common.ViewModels
{
    /// <summary>
    /// A server preference: its key, where it applies and its values.
    /// </summary>
    public class PreferenceValueViewModel : BaseModel, IPreference
    {
        private List<string> _values = new List<string>();

        public PreferenceValueViewModel(bool multipleValue, string key)
        {
            Key = key;
            IsSingleValue = !multipleValue;
        }

        public string Key { get; private set; }

        public string Type { get; set; }

        public bool ClientEnabled { get; set; }

        public bool CTIEnabled { get; set; }

        public bool IsSingleValue { get; set; }

        public string Status { get; set; }

        public List<string> GetValues()
        {
            return _values;
        }

        public void SetValues(List<string> values)
        {
            // A null argument becomes an empty list, so GetValues never returns null.
            _values = values ?? new List<string>();
        }
    }

    /// <summary>
    /// A preference holding one value.
    /// </summary>
    public class SingleValuePreferenceViewModel : PreferenceValueViewModel, ISingleValuePreference
    {
        public SingleValuePreferenceViewModel(string key)
            : base(multipleValue: false, key: key)
        {
        }

        /// <summary>
        /// Reading Value on an empty list gives null. Setting it replaces the whole list with one
        /// entry, so setting null gives [null], not an empty list.
        /// </summary>
        public string Value { get => GetValues().FirstOrDefault(); set => SetValues(new List<string> { value }); }
    }
}
