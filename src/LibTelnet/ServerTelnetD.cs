using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Minenor.LibTelnet
{
    // Telnet console of the emulator: each client gets its TelnetConnection on its own thread
    public class ServerTelnetD
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        public int port = 23;

        public ServerTelnetD(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public void InitServer()
        {
            TcpListener listener = null;
            try
            {
                // Bound to loopback, so only clients on this machine can connect.
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                while (true)
                {
                    TelnetConnection connection = new TelnetConnection(minenorMonitoringGlobals, listener.AcceptTcpClient());
                    Thread thread = new Thread(new ThreadStart(connection.Run));
                    // Background threads, so open sessions never keep the process alive.
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception e)
            {
                // Any failure, such as the port being taken, ends accepting for good; finally
                // still stops the listener.
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
            }
            finally
            {
                if (listener != null)
                    listener.Stop();
            }
        }
    }
}
