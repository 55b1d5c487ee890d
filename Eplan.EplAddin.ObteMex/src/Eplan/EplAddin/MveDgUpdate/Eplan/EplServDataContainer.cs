/*
 * Keeps one process-wide remote client for the EPLAN remote server that belongs to the running
 * EPLAN process, so code can start an action inside it. The first Instance access lists the
 * servers on this machine and uses netstat output to pick the one whose listening port is owned by
 * the current process ID. CallAction then checks the connection with Ping, reconnects under
 * several host names if needed, and executes the action. Errors are reported through BaseException
 * messages and are never thrown to callers.
 */
using Eplan.EplApi.Base;
using Eplan.EplApi.RemoteClient;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Eplan.EplAddin.MveDgUpdate.Eplan
{
    public class EplServDataContainer : IDisposable
    {
        /// <summary>
        /// Created once on the first Instance access and kept even if the server lookup failed, so
        /// a failed lookup is not retried.
        /// </summary>
        private static EplServDataContainer _eplServDataContainer = null;
        private EplanServerData _eplanServerData = null;
        private EplanServerData EplanServerData { get { return _eplanServerData; } set { _eplanServerData = value; } }
        private EplanRemoteClient _eplanRemoteClient = null;
        /// <summary>
        /// True only when a server matching this process was found. CallAction does nothing while
        /// it is false.
        /// </summary>
        private static bool _isInit = false;

        private EplServDataContainer()
        {
            // This client is created unconnected. CallAction connects a new client whenever Ping
            // does not succeed.
            _eplanRemoteClient = new EplanRemoteClient();
        }

        public static EplServDataContainer Instance
        {
            get
            {
                if (_eplServDataContainer == null)
                {
                    _eplServDataContainer = new EplServDataContainer();
                    try
                    {
                        // A separate, short-lived client is used only to list the active servers.
                        EplanRemoteClient eplanRemoteClient = new EplanRemoteClient();
                        List<EplanServerData> availableListOfServers = new List<EplanServerData>();
                        eplanRemoteClient.GetActiveEplanServersOnLocalMachine(out availableListOfServers);
                        // getEplanServData throws when no server matches, and the catch below then
                        // leaves _isInit false.
                        _eplServDataContainer.EplanServerData = _eplServDataContainer.getEplanServData(availableListOfServers, Process.GetCurrentProcess().Id);
                        _isInit = true;
                    }
                    catch (Exception ex)
                    {
                        (new BaseException(ex.Message, MessageLevel.Error)).FixMessage();
                    }
                }
                return _eplServDataContainer;
            }
        }

        /// <summary>
        /// CallAction
        /// </summary>
        /// <param name="sActionNameWitParameters">just ActionName or ActionName and Parameters like ActionName( Parameter1;Parameter2;... )</param>
        public void CallAction(string sActionNameWitParameters)
        {
            if (!_isInit)
            {
                return;
            }
            try
            {

                bool pingedResult = false;
                try
                {
                    // A Ping on a dropped connection may throw, and that is treated the same as a
                    // failed ping.
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();
                }
                catch { }
                if (!pingedResult)
                {

                    _eplanRemoteClient = new EplanRemoteClient();
                    _eplanRemoteClient.Connect("", _eplanServerData.ServerPort.ToString());
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();

                }
                if (!pingedResult)
                {
                    _eplanRemoteClient = new EplanRemoteClient();
                    _eplanRemoteClient.Connect(Environment.MachineName, _eplanServerData.ServerPort.ToString());
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();
                }
                if (!pingedResult)
                {
                    _eplanRemoteClient = new EplanRemoteClient();
                    _eplanRemoteClient.Connect("127.0.0.1", _eplanServerData.ServerPort.ToString());
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();
                }
                if (!pingedResult)
                {
                    _eplanRemoteClient = new EplanRemoteClient();
                    _eplanRemoteClient.Connect("localhost", _eplanServerData.ServerPort.ToString());
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();
                }
                if (!pingedResult)
                {
                    _eplanRemoteClient = new EplanRemoteClient();
                    _eplanRemoteClient.Connect("", _eplanServerData.ServerPort.ToString());
                    _eplanRemoteClient.SynchronousMode = false;
                    pingedResult = _eplanRemoteClient.Ping();
                }

                if (!pingedResult)
                {
                    // When every attempt fails, a warning is recorded and the action is still sent
                    // on the last client.
                    new BaseException("Command ping did not finish properly.", MessageLevel.Warning).FixMessage();
                    pingedResult = true;
                }

                if (pingedResult)
                {
                    try
                    {
                        // Execute Remote action
                        _eplanRemoteClient.ExecuteAction(sActionNameWitParameters);
                    }
                    catch (Exception ex)
                    {
                        (new BaseException(ex.Message, MessageLevel.Error)).FixMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                (new BaseException(ex.Message, MessageLevel.Error)).FixMessage();
            }

            return;
        }

        private EplanServerData getEplanServData(List<EplanServerData> lEplServData, int nCurrPid)
        {
            // Servers are checked in list order, and the first whose port is bound by nCurrPid is
            // returned.
            foreach (EplanServerData item in lEplServData)
            {
                // The trailing space in the findstr pattern keeps port 49 from also matching 4900.
                // It does not stop a match on the remote-address column; such rows are skipped below.
                string command = string.Format("/c netstat -an -o -p tcp|findstr \":{0} \"", item.ServerPort);

                string processes = runNetstat(command);
                if (!String.IsNullOrEmpty(processes))
                {
                    // Parse the netstat output row by row. Only rows whose local address has the
                    // port belong to the server. A PID that fails to parse becomes 0 and never matches.
                    foreach (string netstatLine in processes.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] netstatLineParts = netstatLine.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
                        if (netstatLineParts.Length < 5 || !netstatLineParts[1].EndsWith(":" + item.ServerPort))
                        {
                            continue;
                        }
                        int procId = 0;
                        int.TryParse(netstatLineParts[4].Trim(), out procId);
                        if (procId == nCurrPid)
                        {
                            return item;
                        }
                    }
                }

            }
            // Reached when no listed server's port is held by this process, including when the
            // list is empty.
            throw new Exception("EplanRemoteServer is not started or command 'netstat' does not work correctly.");

        }



        /// <summary>
        /// The finalizer calls the same Dispose, so disconnecting may also happen at garbage
        /// collection.
        /// </summary>
        ~EplServDataContainer()
        {
            // do some finalization / cleanup

            Dispose();
        }

        public void Dispose()
        {

            // The field is cleared only after Disconnect succeeds. A failing Disconnect is printed
            // to the console and leaves the client set.
            if (_eplanRemoteClient != null)
            {
                try
                {
                    _eplanRemoteClient.Disconnect();
                    _eplanRemoteClient = null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

        }

        /// <summary>
        /// Run the netstat process
        /// </summary>
        /// <param name="arguments">Arguments of the process (see netsat parameters)</param>
        /// <returns>The standard output of the process</returns>

        private string runNetstat(string arguments)
        {
            string output = string.Empty;

            using (Process netstat = new Process())
            {
                // Configure the process start info
                netstat.StartInfo.FileName = "cmd";
                // The /c arguments make cmd run the netstat|findstr pipeline built by
                // getEplanServData.
                netstat.StartInfo.Arguments = arguments;
                netstat.StartInfo.UseShellExecute = false;
                netstat.StartInfo.CreateNoWindow = true;
                netstat.StartInfo.RedirectStandardOutput = true;
                netstat.StartInfo.RedirectStandardError = true;
                netstat.Start();

                // Read the std output streams
                output = netstat.StandardOutput.ReadToEnd();
                // Standard error is drained, but its text is not returned.
                string err = netstat.StandardError.ReadToEnd();

                try
                {
                    // Two seconds becomes 2000 ms. Both streams have already been read to the end
                    // at this point, so the wait does not change the returned text.
                    int tmout = (int)TimeSpan.FromSeconds(2).TotalMilliseconds;
                    netstat.WaitForExit(tmout); // wait some milisecond just to finish writing on output stream
                }
                catch (Exception ex)
                {
                    (new BaseException(ex.Message, MessageLevel.Error)).FixMessage();
                }
            }
            return output;
        }

    }
}
