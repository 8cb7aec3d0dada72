/*
 * Tests KNmPagce against a PageService host running in the test process. xUnit makes a new
 * instance for each fact, so every fact gets its own host on a loopback port found free, a client
 * pointed at it, and a Dispose that closes both. Most facts log in as ana first, because the
 * server faults any other call on a session that has not logged in. The facts check each call's
 * answer, how server faults reach the caller as COMException, and how the client behaves when the
 * host restarts or drops a reply mid-call. Several facts redirect Console.Out to read what the
 * server printed.
 */
namespace KNmPagceBD.Tests
{
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using AppServer;
    using Xunit;

    public class KNmPagceTests : IDisposable
    {
        readonly int vPort = FreePort();
        readonly KNmPagce vPagce = new KNmPagce();
        ServiceHost vHost;

        public KNmPagceTests()
        {
            vHost = PageService.Open(vPort, "ana", "clave");
            vPagce.Set_Appserver("localhost", vPort.ToString());
        }

        public void Dispose()
        {
            vPagce.Dispose();
            vHost.Close();
        }

        /// <summary>
        /// Binding to port 0 lets the OS pick an unused port; the listener is stopped at once so
        /// PageService.Open can bind the same number.
        /// </summary>
        static int FreePort()
        {
            TcpListener vListener = new TcpListener(IPAddress.Loopback, 0);
            vListener.Start();
            int vFree = ((IPEndPoint)vListener.LocalEndpoint).Port;
            vListener.Stop();
            return vFree;
        }

        /// <summary>
        /// Always signs in as ana, the user every host here is opened with; the return code, out
        /// data and error text are ProgramLogin's own.
        /// </summary>
        int Login(string password, out object pDataOut, out string pError)
        {
            return vPagce.ProgramLogin(new object[] { "ana", password }, out pDataOut, out pError);
        }

        /// <summary>
        /// Used by facts that need a logged-in session; it fails the fact unless ProgramLogin
        /// returns 0.
        /// </summary>
        void Login()
        {
            object vDataOut;
            string vError;
            Assert.Equal(0, Login("clave", out vDataOut, out vError));
        }

        [Fact]
        public void ProgramLogin_ReturnsSessionOrServerError()
        {
            object vDataOut;
            string vError;
            // For a wrong password the stub returns 1 with this text; on success it returns 0 with
            // {user, session number}.
            Assert.Equal(1, Login("mala", out vDataOut, out vError));
            Assert.Equal("Usuario o clave incorrectos", vError);
            Assert.Equal(0, Login("clave", out vDataOut, out vError));
            Assert.Equal("ana", ((object[])vDataOut)[0]);
            Assert.Equal("", vError);
        }

        [Fact]
        public void Generic_SendsItemsAndDBNullAsOneEmptyItem()
        {
            Login();
            object vDataOut;
            Assert.Equal(2, vPagce.Generic(new object[] { "a", 7 }, out vDataOut));
            Assert.Equal(new object[] { "a", 7 }, (object[])vDataOut);
            // DBNull.Value is passed instead of an array. The stub echoes its input, so getting
            // back {""} shows the client sent it as one empty string item.
            Assert.Equal(1, vPagce.Generic(DBNull.Value, out vDataOut));
            Assert.Equal(new object[] { "" }, (object[])vDataOut);
        }

        [Fact]
        public void BuscarFechaServidor_ReturnsServerTime()
        {
            Login();
            // Client and server read the same machine clock, so one minute either side is ample.
            Assert.InRange(vPagce.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidasAndAsignaEmpresa_ReachServer()
        {
            Login();
            // PageService prints each received call as "session N: operation detail", so the
            // captured text shows that calls returning nothing still reached the server.
            TextWriter vOut = Console.Out;
            StringWriter vPrinted = new StringWriter();
            Console.SetOut(vPrinted);
            try
            {
                vPagce.ActualizarSalidas("PRG01");
                vPagce.AsignaEmpresa(new object[] { "EMP9" });
            }
            finally
            {
                // Restored in finally so that a throwing call does not leave later output
                // captured.
                Console.SetOut(vOut);
            }
            Assert.Contains("ActualizarSalidas PRG01", vPrinted.ToString());
            Assert.Contains("AsignaEmpresa EMP9", vPrinted.ToString());
        }

        [Fact]
        public void BuscarPathProgramaArreglo_ReturnsPathPerProgram()
        {
            Login();
            object vDataOut;
            vPagce.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "apps", "U", "ana", out vDataOut);
            // For each code the stub answers Path.Combine(pStParams, code), so this checks order
            // and count; it does not use "U" or "ana".
            Assert.Equal(new object[] { Path.Combine("apps", "P1"), Path.Combine("apps", "P2") }, (object[])vDataOut);
        }

        [Fact]
        public void GenerarRMT_ReturnsServerCount()
        {
            Login();
            // The stub returns the number of items, here 3.
            Assert.Equal(3, vPagce.GenerarRMT(new object[] { "a", "b", "c" }));
        }

        [Fact]
        public void EjecutarSQL_RunsTextOrReturnsErrorForEmptySql()
        {
            Login();
            object vDataOut;
            string vError;
            Assert.Equal(0, vPagce.EjecutarSQL(new object[] { "SELECT 1" }, out vDataOut, out vError));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])vDataOut);
            // An empty statement makes the stub return 1 with this message instead of echoing the
            // input.
            Assert.Equal(1, vPagce.EjecutarSQL(new object[] { "" }, out vDataOut, out vError));
            Assert.Equal("La sentencia SQL esta vacia", vError);
        }

        [Fact]
        public void MidasProviders_StoreAndAnswer()
        {
            Login();
            object vOwner = null;
            int vCount;
            // The stub stores the delta bytes under the provider name and returns null, which this
            // fact expects back as DBNull.Value.
            Assert.Equal(DBNull.Value, vPagce.AS_ApplyUpdates("Clientes", new byte[] { 1, 2, 3 }, -1, out vCount, ref vOwner));
            Assert.Equal(0, vCount);
            object vParams = DBNull.Value;
            // The stored bytes come back, with the count set to their length, 3; the next call
            // checks that a lone string as Params plus a command text gives the same answer.
            Assert.Equal(new byte[] { 1, 2, 3 }, vPagce.AS_GetRecords("Clientes", -1, out vCount, 0, null, ref vParams, ref vOwner));
            Assert.Equal(3, vCount);
            vParams = "single";
            Assert.Equal(new byte[] { 1, 2, 3 }, vPagce.AS_GetRecords("Clientes", -1, out vCount, 0, "SELECT", ref vParams, ref vOwner));
            // Providers is static in the stub, so names stored by other facts may also be listed;
            // hence Contains rather than Equal.
            Assert.Contains("Clientes", ((string)vPagce.AS_GetProviderNames()).Split(','));
            vParams = "p1";
            vPagce.AS_Execute("Clientes", "UPDATE", ref vParams, ref vOwner);
            // AS_Execute stores Params under the provider and AS_GetParams reads them back.
            Assert.Equal("p1", vPagce.AS_GetParams("Clientes", ref vOwner));
            Assert.Equal("fila", vPagce.AS_RowRequest("Clientes", "fila", 0, ref vOwner));
            // The stub joins the items with commas.
            Assert.Equal("a,b", vPagce.AS_DataRequest("Clientes", new object[] { "a", "b" }));
        }

        [Fact]
        public void ServerFault_ReachesCallerAsCOMException()
        {
            object vDataOut;
            // This client never logged in, so the stub's FaultException must arrive as a
            // COMException whose Message is the fault text.
            COMException vex = Assert.Throws<COMException>(() => vPagce.Generic(new object[] { "a" }, out vDataOut));
            Assert.Equal("Generic: la sesion no ha ingresado", vex.Message);
        }

        [Fact]
        public void DroppedSession_ReconnectsAndLogsInAgain()
        {
            Login();
            object vOwner = null;
            object vParams = DBNull.Value;
            int vCount;
            vPagce.AS_ApplyUpdates("Pedidos", new byte[] { 5 }, -1, out vCount, ref vOwner);
            // The new host has a fresh session with no login, so this call only succeeds if the
            // client reconnects and logs in again. The bytes survive the restart because the
            // stub's Providers dictionary is static.
            vHost.Close();
            vHost = PageService.Open(vPort, "ana", "clave");
            Assert.Equal(new byte[] { 5 }, vPagce.AS_GetRecords("Pedidos", -1, out vCount, 0, null, ref vParams, ref vOwner));

            vHost.Close();
            // The new host expects another password, so the client's new login fails, and only
            // ProgramLogin produces this error text.
            vHost = PageService.Open(vPort, "ana", "otra");
            object vDataOut;
            string vError;
            COMException vex = Assert.Throws<COMException>(() => vPagce.EjecutarSQL(new object[] { "SELECT 1" }, out vDataOut, out vError));
            Assert.Equal("Usuario o clave incorrectos", vex.Message);
        }

        /// <summary>
        /// A console writer that runs Dropped once, on the first WriteLine after it is set.
        /// Received prints before the stub does any work, so the action runs inside the server
        /// call, where OperationContext.Current belongs to that call. Dropped is cleared before it
        /// is invoked so that writes made while dropping do not fire it again.
        /// </summary>
        class ServerLog : StringWriter
        {
            public Action Dropped;

            public override void WriteLine(string value)
            {
                base.WriteLine(value);
                Action vDrop = Dropped;
                Dropped = null;
                if (vDrop != null)
                {
                    vDrop();
                }
            }
        }

        [Fact]
        public void DroppedReply_ReconnectsAndReportsWithoutSendingAgain()
        {
            Login();
            TextWriter vOut = Console.Out;
            ServerLog vPrinted = new ServerLog();
            // Aborting the server's channel during the call loses the reply, yet the stub still
            // finishes the work, as the last AS_GetRecords shows.
            Action vDropReply = () => OperationContext.Current.Channel.Abort();
            Console.SetOut(vPrinted);
            object vOwner = null;
            object vDataOut;
            string vError;
            int vCount;
            try
            {
                vPrinted.Dropped = vDropReply;
                Assert.Throws<COMException>(() => vPagce.AS_ApplyUpdates("Lineas", new byte[] { 7 }, -1, out vCount, ref vOwner));
                vPrinted.Dropped = vDropReply;
                Assert.Throws<COMException>(() => vPagce.EjecutarSQL(new object[] { "UPDATE" }, out vDataOut, out vError));
            }
            finally
            {
                Console.SetOut(vOut);
            }
            // One server line per operation shows the client did not resend after a lost reply,
            // though it reached the server again for the next call.
            Assert.Single(Regex.Matches(vPrinted.ToString(), "AS_ApplyUpdates Lineas"));
            Assert.Single(Regex.Matches(vPrinted.ToString(), "EjecutarSQL UPDATE"));
            object vParams = DBNull.Value;
            Assert.Equal(new byte[] { 7 }, vPagce.AS_GetRecords("Lineas", -1, out vCount, 0, null, ref vParams, ref vOwner));
        }

        [Fact]
        public void Dispose_ClosesChannel()
        {
            Login();
            // After Dispose the client must not reconnect: the next call throws. The class Dispose
            // later disposes vPagce a second time, so a repeated Dispose must not throw.
            vPagce.Dispose();
            object vDataOut;
            Assert.Throws<COMException>(() => vPagce.Generic(new object[] { "a" }, out vDataOut));
        }
    }
}
