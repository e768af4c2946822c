using System;
using System.Net.Sockets;

namespace Minenor.LibWeb.CompactListener
{
	/// <summary>
	/// Arguments de l'événement de connexion reçue : le socket accepté
	/// </summary>
	public class ListenerEventArgs : EventArgs
	{
		/// <summary>
		/// Socket de la connexion acceptée
		/// </summary>
		public Socket WorkingSocket;

		/// <summary>
		/// Construction
		/// </summary>
		/// <param name="aSocket"></param>
		public ListenerEventArgs(Socket aSocket)
		{
			WorkingSocket = aSocket;
		}
	}
}
