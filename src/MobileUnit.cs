namespace TalmeLio
{
    /// <summary>
    /// A unit that has reported, with the address its last datagram came from.
    /// </summary>
    public class MobileUnit
    {
        public MobileUnit(string name, string ip, int port)
        {
            Name = name;
            IPAddress = ip;
            RemotePort = port;
        }

        public string Name { get; private set; }
        public string IPAddress { get; set; }
        public int RemotePort { get; set; }
    }

    public delegate void AddToFlowSave(string msgText);
}
