/*
 * Runs a local FTP server in a child python3 process that starts the first time Port or Root is
 * read and is then shared by all callers in the process. Start pipes the embedded script to the
 * child's stdin, takes the listening port from the child's first stdout line, and registers a
 * handler that kills the child and deletes the root folder at process exit or domain unload.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Tests.Support
{
    /// <summary>
    /// Starts Debian's python3-pyftpdlib once per test run on 127.0.0.1 at a free port (chosen by the server) with one user
    /// and a temp root folder; the server ends with the test process (killed at exit; it also watches the parent's pid and then removes the root).
    /// </summary>
    public static class FtpServer
    {
        #region Fields
        /// <summary>
        /// The script reads user, password, root and parent pid from argv, prints the port the OS
        /// assigned before serving, and its watcher thread removes root and exits once signal 0 to
        /// the parent pid fails.
        /// </summary>
        private const string cnsScript = @"import sys, os, time, threading, logging, shutil
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer
logging.basicConfig(level=logging.WARNING)
user, password, root, parent = sys.argv[1:5]
authorizer = DummyAuthorizer()
authorizer.add_user(user, password, root, perm='elradfmwMT')
FTPHandler.authorizer = authorizer
server = FTPServer(('127.0.0.1', 0), FTPHandler)
print(server.socket.getsockname()[1], flush=True)
def watch():
    while True:
        time.sleep(1)
        try: os.kill(int(parent), 0)
        except OSError: shutil.rmtree(root, True); os._exit(0)
threading.Thread(target=watch, daemon=True).start()
server.serve_forever()
";
        private static readonly object vrsLock = new object();
        private static Process vrsServer;
        private static int vrsPort;
        private static string vrsRoot;
        #endregion

        #region Properties
        public const string Host = "127.0.0.1", User = "edi", Password = "edi-haslo";
        public static int Port { get { Start(); return vrsPort; } }
        /// <summary>The local folder the server serves as "/".</summary>
        public static string Root { get { Start(); return vrsRoot; } }
        #endregion

        #region Methods
        private static void Start()
        {
            lock (vrsLock)
            {
                // Later calls return here, so all callers share one server, port and root.
                if (vrsServer != null) return;
                vrsRoot = Path.Combine(Path.GetTempPath(), "ftproot-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(vrsRoot);
                // The "-" argument makes python read the script from stdin, and the quotes keep a
                // temp path with spaces as one argument.
                vrsServer = Process.Start(new ProcessStartInfo("/usr/bin/python3", "- " + User + " " + Password + " \"" + vrsRoot + "\" " + Process.GetCurrentProcess().Id)
                    { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
                vrsServer.StandardInput.Write(cnsScript);
                // Python runs the script only after stdin reaches end of file.
                vrsServer.StandardInput.Close();
                EventHandler vrlStop = (s, e) =>
                {
                    // Exceptions are swallowed so process shutdown is not disturbed.
                    try { if (!vrsServer.HasExited) vrsServer.Kill(); vrsServer.WaitForExit(5000); Directory.Delete(vrsRoot, true); } catch (Exception) { }
                };
                AppDomain.CurrentDomain.ProcessExit += vrlStop;
                AppDomain.CurrentDomain.DomainUnload += vrlStop;
                // ReadLine blocks until the script prints its port, so the socket is bound before
                // Start returns.
                string vrlLine = vrsServer.StandardOutput.ReadLine();
                if (!int.TryParse(vrlLine, out vrsPort)) throw new InvalidOperationException("pyftpdlib did not start (apt-get install python3-pyftpdlib)");
            }
        }
        #endregion
    }
}
