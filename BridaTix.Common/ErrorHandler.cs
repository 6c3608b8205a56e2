/*
 * Declares an error callback whose argument is an ErrorEventHandler.
 */
using System.IO;

namespace BridaTix.Common
{
    public delegate void ErrorHandler(ErrorEventHandler e);
}
