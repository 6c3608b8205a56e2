/*
 * Base view model for tree entries that holds full, first and last names. Only subclasses can
 * create it, because its constructor is protected.
 */
using System.Security;
using BridaTix.Common.Types;

namespace BridaTix.Common.ViewModels
{
    public class TreeItemViewModel : BaseModel
    {
        private string _icon;

        protected TreeItemViewModel(bool isGroup)
        {
        }
        #region Properties

        public string FullName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        #endregion //Properties

    }
}
