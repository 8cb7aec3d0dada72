namespace KNmPagceBD
{
    using System;
    using KactusDiscovery;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.Guid("55E34BE6-8BE5-4733-88F1-9A02840AE00A")]
    [System.Runtime.InteropServices.ProgId("KNmPagceBD.KNmPagce")]

    public class KNmPagce : KNmPagceBD.IKNmPagce, Midas.IAppServer, IDisposable
    {
        #region Variables WCF

        ServiceReference.IPageService com;
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        private string g_Servidor;
        private string g_Puerto;

        #endregion
        #region Metodos

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object vObjRes;
                vObjRes = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (vObjRes == null)
                {
                    return DBNull.Value;
                }
                return vObjRes;
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException CommEx)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(CommEx.GetType().FullName + CommEx.Message);
            }
            catch (TimeoutException vexTimeoutException)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + vexTimeoutException.Message);
            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null) { CommandText = ""; }
            if (Params is DBNull) { Params = ""; }
            
            object[] vObjParams;
            if (Params is object[] && !(Params is DBNull))
            {
                vObjParams = (object[])Params;
            }
            else
            {
                vObjParams = new object[1];
                vObjParams[0] = Params;
            }

            try
            {
                object Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref vObjParams, ref OwnerData);
                Params = "";
                return Result;
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref vObjParams, ref OwnerData);
                Params = "";
                return Result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                object Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref vObjParams, ref OwnerData);
                Params = "";
                return Result;
            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] vObjData;
            if (!(Data is DBNull))
            {
                vObjData = (object[])Data;
            }
            else
            {
                vObjData = new object[1];
                vObjData[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, vObjData);
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, vObjData);

            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetProviderNames();

            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);


            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }

        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);


            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException CommEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommEx.Message);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);
            }
        }

        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] vData = (object[])p_data_in;
                object[] vData_out;

                int vIntMethodResult = com.ProgramLogin(vData, out vData_out, out p_txtError);
                p_data_out = vData_out;
                return vIntMethodResult;
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException CommEx)
            {
                p_data_out = 0;
                p_txtError = CommEx.Message;
                return 1;

            }
            catch (TimeoutException vexTimeoutException)
            {
                p_data_out = 0;
                p_txtError = vexTimeoutException.Message;
                return 1;
            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.Message);
            }
        }


        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] vData;
            if (pDataIN is DBNull)
            {
                vData = new object[1];
                vData[0] = "";
            }
            else
            {
                vData = (object[])pDataIN;
            }

            try
            {
                object[] vData_out;
                int vIntResult = com.Generic(vData, out vData_out);
                pDataOUT = vData_out;
                return vIntResult;
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException CommEx)
            {
                throw new System.Runtime.InteropServices.COMException(CommEx.GetType().FullName + g_MensajeInactividad);

            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + g_MensajeInactividad);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + Ex.Message);

            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException vexFault)
            {
                throw new System.Runtime.InteropServices.COMException(vexFault.Message);
            }
            catch (System.ServiceModel.CommunicationException vexComunication)
            {
                throw new System.Runtime.InteropServices.COMException(vexComunication.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception vex)
            {
                throw new System.Runtime.InteropServices.COMException(vex.GetType().FullName + "  " + vex.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException vexFault)
            {
                throw new System.Runtime.InteropServices.COMException(vexFault.Message);
            }
            catch (System.ServiceModel.CommunicationException vexComunication)
            {
                throw new System.Runtime.InteropServices.COMException(vexComunication.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception vex)
            {
                throw new System.Runtime.InteropServices.COMException(vex.GetType().FullName + "  " + vex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] vData = (object[])pArrPrograma;
                object[] vData_out;
                com.BuscarPathProgramaArreglo(vData, pStParams, pStTipUsua, pStCodUsua, out vData_out);
                pDataOUT = vData_out;
            }
            catch (System.ServiceModel.FaultException vexFault)
            {
                throw new System.Runtime.InteropServices.COMException(vexFault.Message);
            }
            catch (System.ServiceModel.CommunicationException vexComunication)
            {
                throw new System.Runtime.InteropServices.COMException(vexComunication.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception vex)
            {
                throw new System.Runtime.InteropServices.COMException(vex.GetType().FullName + "  " + vex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                object[] vData = (object[])pDataIN;
                return com.GenerarRMT(vData);
            }
            catch (System.ServiceModel.FaultException vexFault)
            {
                throw new System.Runtime.InteropServices.COMException(vexFault.Message);
            }
            catch (System.ServiceModel.CommunicationException vexComunication)
            {
                throw new System.Runtime.InteropServices.COMException(vexComunication.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception vex)
            {
                throw new System.Runtime.InteropServices.COMException(vex.GetType().FullName + "  " + vex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                object[] vData = (object[])pDataIN;
                com.AsignaEmpresa(vData);
            }
            catch (System.ServiceModel.FaultException vexFault)
            {
                throw new System.Runtime.InteropServices.COMException(vexFault.Message);
            }
            catch (System.ServiceModel.CommunicationException vexComunication)
            {
                throw new System.Runtime.InteropServices.COMException(vexComunication.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (TimeoutException vexTimeoutException)
            {
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + g_MensajeInactividad);
            }
            catch (Exception vex)
            {
                throw new System.Runtime.InteropServices.COMException(vex.GetType().FullName + "  " + vex.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] vData = (object[])pDataIN;
                object[] vData_out;
                int vResult = com.EjecutarSQL(vData, out vData_out, out pStError);
                pDataOUT = vData_out;
                return vResult;
            }
            catch (System.ServiceModel.FaultException FaultEx)
            {

                throw new System.Runtime.InteropServices.COMException(FaultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException CommEx)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(CommEx.GetType().FullName + "  " + CommEx.Message);

            }
            catch (TimeoutException vexTimeoutException)
            {
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(vexTimeoutException.GetType().FullName + "  " + vexTimeoutException.Message);

            }
            catch (Exception Ex)
            {
                throw new System.Runtime.InteropServices.COMException(Ex.GetType().FullName + "  " + Ex.Message);
            }

        }

        private string g_MensajeInactividad = @"El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
	    
        #endregion

        #region Codigo Extra del WCF

        public KNmPagce()
        {
        }

        private void InicializaServer()
        {
            this.Set_Appserver(g_Servidor, g_Puerto);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        public void Set_Appserver(string pStServidor, string pStPuerto)
        {
            g_Servidor = pStServidor;
            g_Puerto = pStPuerto;
            if (com != null)
            {
                ((System.ServiceModel.IClientChannel)com).Abort();
            }
            com = new ServiceWrapper<KNmPagceBD.ServiceReference.IPageService>(pStServidor, pStPuerto).Channel;
        }

        private void OnChannelFaulted(object Sender, EventArgs Args)
        {
        }

        public void Dispose()
        {
            if (com != null)
            {
                if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
                {
                    ((System.ServiceModel.IClientChannel)com).Abort();
                }
                else
                {
                    ((System.ServiceModel.IClientChannel)com).Close();
                }
            }
        }

        #endregion
    }
}

namespace KNmPagceBD
{
    using System;

	[System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C4222957-819C-4AB9-8AB5-7B1E41C6DD10")]

    public interface IKNmPagce
    {
        void Set_Appserver(string pStServidor, string pStPuerto);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}

namespace KNmPagceBD.ServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKNmPagceWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IPageService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmPagceWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmPagceWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(
                    string ProviderName, 
                    int Count, 
                    out int RecsOut, 
                    int Options, 
                    string CommandText, 
                    ref object[] Params, 
                    ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmPagceWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmPagceWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_GetParams", ReplyAction="http://kactus/IKNmPagceWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmPagceWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(
                    string ProviderName, 
                    object Row, 
                    int RequestType, 
                    ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AS_Execute", ReplyAction="http://kactus/IKNmPagceWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/ProgramLogin", ReplyAction="http://kactus/IKNmPagceWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/Generic", ReplyAction="http://kactus/IKNmPagceWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmPagceWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmPagceWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmPagceWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(
                    object[] pArrPrograma, 
                    string pStParams, 
                    string pStTipUsua, 
                    string pStCodUsua, 
                    out object[] pDataOUT);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/GenerarRMT", ReplyAction="http://kactus/IKNmPagceWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmPagceWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmPagceWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmPagceWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
