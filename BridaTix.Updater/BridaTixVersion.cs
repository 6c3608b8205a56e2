/*
 * Describes one release and orders releases by their numeric version.
 */
using System;

namespace BridaTix.Updater
{
    public class BridaTixVersion : IComparable
    {
        #region Properties
        public string SOName { get; set; }

        public string Version { get; set; }

        public string InstallUrl { get; set; }
       
        #endregion

        #region IComparable implementation
        public int CompareTo(object obj)
        {
            // Anything other than a BridaTixVersion, null included, makes the comparison throw.
            BridaTixVersion that = obj as BridaTixVersion;
            if (that == null)
            {
                throw new System.ComponentModel.InvalidEnumArgumentException();
            }

            // Parsing as System.Version compares each number in turn, so "1.10" ranks above "1.9";
            // a malformed string throws.
            Version thisVersion = new Version(Version);
            Version thatVersion = new Version(that.Version);

            return thisVersion.CompareTo(thatVersion);
        }
        #endregion
    }

}
