/*
 * Holds one socket call's state: SocketManager makes a fresh instance for each connect, send or
 * receive, reads into Buffer and decodes into Builder.
 */
using System.Net.Sockets;
using System.Text;

namespace BridaTix.Connector
{
    public class StateObject
    {
        /// <summary>
        /// Each receive reads at most this many bytes.
        /// </summary>
        public const int BUFFER_SIZE = 32768;

        public Socket WorkSocket;

        public readonly byte[] Buffer;

        public readonly StringBuilder Builder;

        public StateObject()
        {
            WorkSocket = null;

            Buffer = new byte[BUFFER_SIZE];

            Builder = new StringBuilder();
        }
    }
}
