/*
 * Carries the key of an owned section that DataLoader asks the host to load.
 */
using System.Windows;

namespace BridaTix.Client
{
    public class OwnedPreferencesEventArgs
    {
        #region public members

        public string PreferenceName { get; set; }
        #endregion

        #region constructors

        public OwnedPreferencesEventArgs()
        { }

        
        #endregion
    }
}
