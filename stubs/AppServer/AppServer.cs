// Stand-in for the application server behind IPageService, a whole business back end with its own database and sign-in
// that can't be had here: it answers each call from its inputs and from what earlier calls stored in memory.
// Start: mono AppServer.exe PORT USER PASSWORD
namespace AppServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using System.Threading;
    using KNmPagceBD.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class PageService : IPageService
    {
        class Provider
        {
            public byte[] Data;
            public object Params;
        }

        static readonly Dictionary<string, Provider> Providers = new Dictionary<string, Provider>();
        static string User;
        static string Password;
        static int Sessions;

        string vUser;
        int vSession;

        public static ServiceHost Open(int port, string user, string password)
        {
            User = user;
            Password = password;
            ServiceHost vHost = new ServiceHost(typeof(PageService));
            vHost.AddServiceEndpoint(typeof(IPageService), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + port + "/IPageService");
            vHost.Open();
            return vHost;
        }

        static void Main(string[] args)
        {
            Open(int.Parse(args[0]), args[1], args[2]);
            Console.WriteLine("IPageService on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        void Received(string operation, object detail)
        {
            Console.WriteLine("session " + vSession + ": " + operation + " " + detail);
            if (vUser == null)
            {
                throw new FaultException(operation + ": la sesion no ha ingresado");
            }
        }

        Provider Find(string name, bool create)
        {
            lock (Providers)
            {
                Provider vProvider;
                if (!Providers.TryGetValue(name, out vProvider))
                {
                    if (!create)
                    {
                        throw new FaultException("Proveedor desconocido: " + name);
                    }
                    Providers[name] = vProvider = new Provider();
                }
                return vProvider;
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Console.WriteLine("ProgramLogin " + pDataIN[0]);
            if (pDataIN.Length < 2 || !Equals(pDataIN[0], User) || !Equals(pDataIN[1], Password))
            {
                pDataOUT = null;
                pStError = "Usuario o clave incorrectos";
                return 1;
            }
            vUser = User;
            vSession = Interlocked.Increment(ref Sessions);
            pDataOUT = new object[] { vUser, vSession };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Received("Generic", pDataIN.Length);
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Received("BuscarFechaServidor", "");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Received("ActualizarSalidas", pStCodProg);
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Received("AsignaEmpresa", pDataIN[0]);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Received("BuscarPathProgramaArreglo", pArrPrograma.Length);
            pDataOUT = pArrPrograma.Select(vCode => (object)System.IO.Path.Combine(pStParams, Convert.ToString(vCode))).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Received("GenerarRMT", pDataIN.Length);
            return pDataIN.Length;
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Received("EjecutarSQL", pDataIN[0]);
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pDataOUT = null;
                pStError = "La sentencia SQL esta vacia";
                return 1;
            }
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Received("AS_ApplyUpdates", ProviderName);
            Find(ProviderName, true).Data = (byte[])Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Received("AS_GetRecords", ProviderName);
            byte[] vData = Find(ProviderName, false).Data;
            RecsOut = vData == null ? 0 : vData.Length;
            return vData;
        }

        public object AS_GetProviderNames()
        {
            Received("AS_GetProviderNames", "");
            lock (Providers)
            {
                return string.Join(",", Providers.Keys);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Received("AS_Execute", ProviderName + " " + CommandText);
            Find(ProviderName, true).Params = Params;
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Received("AS_GetParams", ProviderName);
            return Find(ProviderName, false).Params;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Received("AS_RowRequest", ProviderName);
            return Row;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Received("AS_DataRequest", ProviderName);
            return string.Join(",", Data);
        }
    }
}
