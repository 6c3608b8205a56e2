using System;

namespace BridaTix.Common
{
    /// <summary>
    /// Represents a class with argument exception
    /// </summary>
    public class ExceptionEventArgs
    {
        /// <summary>
        /// The exception object.
        /// </summary>
        public Exception Exception { get; set; }
    }
}
