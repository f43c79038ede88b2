// Stand-in for the IPWorks Udpport component, a commercial library that no registry here serves.
// It holds only the members TalmeLio calls and does the real work with System.Net.Sockets:
// one byte per character both ways, datagrams raised through OnDataIn from a receive thread.
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.IPWorks
{
    public class UdpportDataInEventArgs : EventArgs
    {
        public UdpportDataInEventArgs(string datagram, string sourceAddress, int sourcePort)
        {
            Datagram = datagram;
            SourceAddress = sourceAddress;
            SourcePort = sourcePort;
        }

        public string Datagram { get; private set; }
        public string SourceAddress { get; private set; }
        public int SourcePort { get; private set; }
    }

    public class Udpport : Component
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private UdpClient socket;

        public int LocalPort { get; set; }
        public string RemoteHost { get; set; }
        public int RemotePort { get; set; }

        public event EventHandler<UdpportDataInEventArgs> OnDataIn;

        /// <summary>
        /// True binds LocalPort and starts receiving; false closes the socket.
        /// </summary>
        public bool Active
        {
            get { return socket != null; }
            set
            {
                if (value == Active)
                {
                    return;
                }
                if (value)
                {
                    socket = new UdpClient(new IPEndPoint(IPAddress.Any, LocalPort));
                    Thread receiver = new Thread(Receive);
                    receiver.IsBackground = true;
                    receiver.Start(socket);
                }
                else
                {
                    socket.Close();
                    socket = null;
                }
            }
        }

        /// <summary>
        /// Sends the string to RemoteHost:RemotePort from the bound socket.
        /// </summary>
        public string DataToSend
        {
            set
            {
                if (socket == null)
                {
                    throw new InvalidOperationException("Udpport is not active.");
                }
                byte[] data = Latin1.GetBytes(value);
                socket.Send(data, data.Length, RemoteHost, RemotePort);
            }
        }

        private void Receive(object state)
        {
            UdpClient client = (UdpClient)state;
            while (true)
            {
                IPEndPoint source = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = client.Receive(ref source);
                }
                catch (Exception)
                {
                    return; // closed
                }
                EventHandler<UdpportDataInEventArgs> handler = OnDataIn;
                if (handler == null)
                {
                    continue;
                }
                try
                {
                    handler(this, new UdpportDataInEventArgs(Latin1.GetString(data), source.Address.ToString(), source.Port));
                }
                catch (Exception)
                {
                    // A failing handler loses its datagram, not the port.
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Active = false;
            }
            base.Dispose(disposing);
        }
    }
}
