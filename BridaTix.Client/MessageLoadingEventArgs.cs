/*
 * Holds one mutable message string behind a plain get/set property.
 */
namespace BridaTix.Client
{
	public class MessageLoadingEventArgs
	{
		private string _message;

		public string Message
		{
			get { return this._message; }
			set { this._message = value; }
		}
	}
}
