namespace BridaTix.Common
{
    /// <summary>
    /// Raw TCP link to the CTI server: sends bytes and raises each read as text.
    /// </summary>
    public interface ISocketMgr
    {
        bool IsOpen { get; }

        bool IsOnline { get; }

        bool Open(string address, int port);

        void Close(bool force = false);

        void BeginReceive();

        void Send(byte[] data);

        event ExceptionHandler ErrorThrown;

        event ReceivedJSONEventHandler ReceivedJSON;
    }
}
