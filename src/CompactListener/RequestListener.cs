using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Minenor.LibDebug;

namespace Minenor.LibWeb.CompactListener
{
	/// <summary>
	/// Ecoute des connexions HTTP : chaque connexion acceptée est notifiée (OnReceiveRequest) dans son propre thread
	/// </summary>
	public class RequestListener
	{
		/// <summary>
		/// Evénement de connexion acceptée
		/// </summary>
		public event ReceiveRequestDelegate OnReceiveRequest;

		private MinenorDebug debug;
		private TcpListener listener;
		private bool listening;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="_debug"></param>
		public RequestListener(MinenorDebug _debug)
		{
			debug = _debug;
		}

		private void Open(int port)
		{
			listener = new TcpListener(IPAddress.Any, port);
			// Set before Start so the port can be bound again while old connections still linger
			// after a restart.
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			listening = true;
		}

		/// <summary>
		/// Ecoute sur le port : ne rend la main qu'à l'arrêt (StopListening)
		/// </summary>
		/// <param name="port"></param>
		public void StartListening(int port)
		{
			Open(port);
			while(listening)
			{
				Socket aSocket;
				try
				{
					aSocket = listener.AcceptSocket();
				}
				catch(Exception)
				{
					// StopListening makes the blocked accept throw; the flag tells that apart from
					// a real error, which is rethrown.
					if(!listening)
						return;
					throw;
				}
				Dispatch(aSocket);
			}
		}

		/// <summary>
		/// Ecoute sur le port v2 : acceptation asynchrone, rend la main aussitôt
		/// </summary>
		/// <param name="port"></param>
		public void StartListening2(int port)
		{
			Open(port);
			listener.BeginAcceptSocket(new AsyncCallback(Accepted), listener);
		}

		private void Accepted(IAsyncResult ar)
		{
			TcpListener theListener = (TcpListener)ar.AsyncState;
			try
			{
				Dispatch(theListener.EndAcceptSocket(ar));
			}
			catch(Exception ex)
			{
				// Once stopped, or for a listener replaced by a later Open, the callback ends
				// without re-arming.
				if(!listening || theListener != listener)
					return;
				debug.AddToList_Exceptions(ex);
			}
			// Accepting is re-armed after every completion, failed or not, so one bad accept does
			// not stop the listener.
			try
			{
				theListener.BeginAcceptSocket(new AsyncCallback(Accepted), theListener);
			}
			catch(Exception ex)
			{
				if(listening && theListener == listener)
					debug.AddToList_Exceptions(ex);
			}
		}

		private void Dispatch(Socket aSocket)
		{
			Thread aThread = new Thread(delegate()
			{
				try
				{
					if(OnReceiveRequest != null)
						OnReceiveRequest(this, new ListenerEventArgs(aSocket));
				}
				catch(Exception ex)
				{
					debug.AddToList_Exceptions(ex);
				}
			});
			// Background threads do not keep the process alive after the main thread ends.
			aThread.IsBackground = true;
			aThread.Start();
		}

		/// <summary>
		/// Arrêt de l'écoute
		/// </summary>
		public void StopListening()
		{
			listening = false;
			if(listener != null)
				listener.Stop();
		}
	}
}
