using System.Reflection;
using System.Windows;
using BridaTix.Common;
using BridaTix.Core;

using log4net;

namespace BridaTix.Client
{
	/// <summary>
	/// Base window that carries the shared CoreManager and shows the application version in its
	/// title.
	/// </summary>
	public class BridaTixWindow : Window
	{

        private CoreManager _core;
		
		#region ILog Implementation
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
		
		public BridaTixWindow()
		{
			Title = "BridaTix " + App.GetVersion();
		}

        /// <summary>
        /// Gets the core.
        /// </summary>
        /// <value>The core.</value>
        public CoreManager Core
        {
            // Null until AssigneCore is called.
            get { return _core; }
        }

        /// <summary>
        /// Assigns a core to a Window.
        /// </summary>
        /// <param name="coreMgr">The core MGR.</param>
        public virtual void AssigneCore( CoreManager coreMgr )
        {
            _core = coreMgr;
        }
	}
}
