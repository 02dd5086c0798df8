using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using elmeTia.Utilities;

namespace Tests.Support
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) once per test run on a free loopback port with a fresh data folder,
    /// and makes fresh company databases from the host script and the given project scripts.
    /// </summary>
    public static class TestDatabase
    {
        #region Fields
        private static readonly object vrsLock = new object();
        private static Process vrsServer;
        private static int vrsPort, vrsCount;
        private static string vrsRoot;
        #endregion

        #region Properties
        /// <summary>The folder holding KomunikacjaZEDI.slnx.</summary>
        public static string Root
        {
            get
            {
                if (vrsRoot == null)
                {
                    string vrlDir = Path.GetDirectoryName(new Uri(typeof(TestDatabase).Assembly.CodeBase).LocalPath);
                    while (!File.Exists(Path.Combine(vrlDir, "KomunikacjaZEDI.slnx"))) vrlDir = Path.GetDirectoryName(vrlDir);
                    vrsRoot = vrlDir;
                }
                return vrsRoot;
            }
        }

        /// <summary>"127.0.0.1,PORT" of the running stand-in.</summary>
        public static string Server { get { Start(); return "127.0.0.1," + vrsPort; } }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a uniquely named company database, runs host.sql and then the given scripts (paths from the repo root,
        /// batches split at GO lines), points Cl_Connection at it and returns its connection string.
        /// </summary>
        public static string Create(params string[] vrpScripts)
        {
            string vrlName = "Firma" + Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref vrsCount);
            Execute(ConnectionString("master"), "CREATE DATABASE [" + vrlName + "]");
            string vrlConnectionString = ConnectionString(vrlName);
            foreach (string vrlScript in new[] { "stubs/SqlServer/host.sql" }.Concat(vrpScripts))
            {
                string vrlText = File.ReadAllText(Path.Combine(Root, vrlScript));
                foreach (string vrlBatch in Regex.Split(vrlText, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase).Where(b => b.Trim().Length > 0))
                    Execute(vrlConnectionString, vrlBatch);
            }
            Cl_Connection.ConnectionType = E_ConnectionType.ConnectionString;
            Cl_Connection.ConnectionString = vrlConnectionString;
            return vrlConnectionString;
        }

        /// <summary>
        /// Enlist=false: Mono's System.Transactions fails the commit of a TransactionScope whose pooled connection was
        /// closed inside it (after the server has committed), so connections do not join ambient transactions here.
        /// ConnectRetryCount=0: a failed login is not retried after 10 s.
        /// </summary>
        public static string ConnectionString(string vrpDatabase) =>
            "Data Source=" + Server + ";Initial Catalog=" + vrpDatabase + ";User ID=sa;Password=sa;Enlist=false;ConnectRetryCount=0";

        private static void Execute(string vrpConnectionString, string vrpSql)
        {
            using (SqlConnection vrlConnection = new SqlConnection(vrpConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand(vrpSql, vrlConnection))
            {
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
            }
        }

        private static void Start()
        {
            lock (vrsLock)
            {
                if (vrsServer != null) return;
                TcpListener vrlFree = new TcpListener(IPAddress.Loopback, 0);
                vrlFree.Start();
                vrsPort = ((IPEndPoint)vrlFree.LocalEndpoint).Port;
                vrlFree.Stop();
                string vrlData = Path.Combine(Path.GetTempPath(), "sqlstandin-" + Guid.NewGuid().ToString("N"));
                string vrlExe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestDatabase).Assembly.CodeBase).LocalPath), "SqlServerStandIn.exe");
                vrsServer = Process.Start(new ProcessStartInfo("mono", "\"" + vrlExe + "\" " + vrsPort + " \"" + vrlData + "\" " + Process.GetCurrentProcess().Id) { UseShellExecute = false });
                EventHandler vrlStop = (s, e) =>
                {
                    try { if (!vrsServer.HasExited) vrsServer.Kill(); vrsServer.WaitForExit(5000); Directory.Delete(vrlData, true); } catch (Exception) { }
                };
                AppDomain.CurrentDomain.ProcessExit += vrlStop;
                AppDomain.CurrentDomain.DomainUnload += vrlStop;
                for (int i = 0; ; i++)
                {
                    try { using (TcpClient vrlClient = new TcpClient("127.0.0.1", vrsPort)) break; }
                    catch (SocketException) when (i < 200 && !vrsServer.HasExited) { Thread.Sleep(100); }
                }
            }
        }
        #endregion
    }
}
