// Does the desktop client's part: creates KNmPagce, connects, logs in and calls the application server.
// Start: mono Example.exe HOST PORT USER PASSWORD [ITEM...]
namespace Example
{
    using System;
    using System.Linq;
    using KNmPagceBD;

    /// <summary>
    /// Runs the client end to end from the command line and prints each call's result.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Arguments are read by position: host and port for Set_Appserver, user and password for
        /// ProgramLogin, and every argument after the fourth as Generic's items. With fewer than
        /// four arguments the IndexOutOfRangeException is not caught, but the finally block still
        /// runs.
        /// </summary>
        static void Main(string[] args)
        {
            KNmPagce vPagce = new KNmPagce();
            try
            {
                vPagce.Set_Appserver(args[0], args[1]);
                object vDataOut;
                string vError;
                int vResult = vPagce.ProgramLogin(new object[] { args[2], args[3] }, out vDataOut, out vError);
                Console.WriteLine("ProgramLogin: " + vResult + " [" + Join(vDataOut) + "] " + vError);
                Console.WriteLine("BuscarFechaServidor: " + vPagce.BuscarFechaServidor());
                // With no extra arguments, Skip(4) gives an empty array, so Generic is still
                // called, with zero items.
                vResult = vPagce.Generic(args.Skip(4).ToArray<object>(), out vDataOut);
                Console.WriteLine("Generic: " + vResult + " [" + Join(vDataOut) + "]");
            }
            catch (System.Runtime.InteropServices.COMException vex)
            {
                Console.WriteLine("COMException: " + vex.Message);
            }
            finally
            {
                // Runs on success, on COMException and on any uncaught exception, so vPagce is
                // always disposed.
                vPagce.Dispose();
            }
        }

        /// <summary>
        /// Anything that is not an object array, null included, gives an empty string; {"a", 7}
        /// gives "a, 7".
        /// </summary>
        static string Join(object pData)
        {
            object[] vData = pData as object[];
            return vData == null ? "" : string.Join(", ", vData);
        }
    }
}
