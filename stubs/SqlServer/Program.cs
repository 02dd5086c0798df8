// Stand-in for SQL Server: the server process (mono SqlServerStandIn.exe <port> <dataFolder> [parentPid] [--create database script.sql ...]).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2) { Console.Error.WriteLine("usage: mono SqlServerStandIn.exe <port> <dataFolder> [parentPid] [--create database script.sql ...]"); return 2; }
            string folder = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(folder);
            Functions.Register();
            if (Session.FindDatabase(folder, "master") == null) Session.Connect(Path.Combine(folder, "master.db")).Dispose();
            int create = Array.IndexOf(args, "--create");
            if (create > 0 && !Session.CreateFromScripts(folder, args[create + 1], args.Skip(create + 2))) return 1;
            if (args.Length > 2 && create != 2) new Thread(() => WatchParent(int.Parse(args[2]))) { IsBackground = true }.Start();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + args[0] + ", data in " + folder);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new Session(client, folder).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>Ends the server when the process that started it (e.g. a test run) is gone.</summary>
        static void WatchParent(int pid)
        {
            while (true)
            {
                try { if (Process.GetProcessById(pid).HasExited) break; } catch (ArgumentException) { break; }
                Thread.Sleep(1000);
            }
            // The whole server exits once the watched parent process is gone, whereas SQL Server
            // does not stop with the process that launched it.
            Environment.Exit(0);
        }
    }
}
