namespace KactusDiscovery
{
    using System.ServiceModel;

    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        public ServiceWrapper(string pStServidor, string pStPuerto)
        {
            NetTcpBinding vBinding = new NetTcpBinding(SecurityMode.None);
            EndpointAddress vAddress = new EndpointAddress("net.tcp://" + pStServidor + ":" + pStPuerto + "/" + typeof(T).Name);
            Channel = new ChannelFactory<T>(vBinding, vAddress).CreateChannel();
        }
    }
}
