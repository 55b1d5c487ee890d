// Stand-in for EPLAN's remote interface (Eplan.EplApi.RemoteClient) and for the remote server the
// host runs: one text line per request over loopback TCP ("PING", "EXECUTE <action>"), each
// answered with "OK". Executed actions are queued on the host's UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.RemoteClient
{
    public class EplanServerData
    {
        public int ServerPort { get; set; }
    }

    public class EplanRemoteClient
    {
        private string _host;
        private int _port;

        public bool SynchronousMode { get; set; }

        public void GetActiveEplanServersOnLocalMachine(out List<EplanServerData> servers)
        {
            // This stub reports only the host's own RemoteServer, and only after Start has given
            // it a port, whereas EPLAN's client lists every running EPLAN server on the machine.
            servers = new List<EplanServerData>();
            if (RemoteServer.Port != 0)
            {
                servers.Add(new EplanServerData { ServerPort = RemoteServer.Port });
            }
        }

        /// <summary>An empty host name means this machine.</summary>
        public bool Connect(string host, string port)
        {
            // This stub only stores the host and port and returns true without contacting a
            // server, unlike EPLAN's client, which connects here; each Ping or ExecuteAction then
            // opens its own TCP connection.
            _host = string.IsNullOrEmpty(host) ? "localhost" : host;
            _port = int.Parse(port);
            return true;
        }

        public bool Ping()
        {
            return Send("PING");
        }

        public bool ExecuteAction(string action)
        {
            return Send("EXECUTE " + action);
        }

        public void Disconnect()
        {
            _host = null;
        }

        private bool Send(string request)
        {
            if (_host == null)
            {
                throw new InvalidOperationException("Not connected to an EPLAN remote server.");
            }

            using (var client = new TcpClient(_host, _port))
            using (var stream = client.GetStream())
            using (var writer = new StreamWriter(stream) { AutoFlush = true })
            using (var reader = new StreamReader(stream))
            {
                writer.WriteLine(request);
                return reader.ReadLine() == "OK";
            }
        }
    }
}

namespace Eplan.EplApi.StandIn
{
    /// <summary>The host's remote server on a loopback port.</summary>
    public static class RemoteServer
    {
        private static TcpListener _listener;

        public static int Port { get; private set; }

        /// <summary>Listens on a free loopback port; queued actions run on the calling (UI) thread.</summary>
        public static void Start()
        {
            if (_listener != null)
            {
                return;
            }
            Host.RunQueuedActionsOnCurrentThread();
            _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            new Thread(Serve) { IsBackground = true, Name = "EPLAN remote server" }.Start();
        }

        private static void Serve()
        {
            while (true)
            {
                using (var client = _listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream))
                using (var writer = new StreamWriter(stream) { AutoFlush = true })
                {
                    var request = reader.ReadLine() ?? string.Empty;
                    if (request.StartsWith("EXECUTE "))
                    {
                        Host.Queue(request.Substring("EXECUTE ".Length));
                    }
                    writer.WriteLine(request == "PING" || request.StartsWith("EXECUTE ") ? "OK" : "UNKNOWN");
                }
            }
        }
    }
}
