namespace BridaTix.Client
{
    /// <summary>
    /// A global preference the loader asks for: its key, and either only its hash or one value.
    /// </summary>
    public class GlobalPreferencesEventArgs
    {
        public string PreferenceName { get; set; }

        public bool OnlyHash { get; set; }

        public string PreferenceValue { get; set; }
    }
}
