using System;

namespace Minenor.LibModbus.Device
{
	/// <summary>
	/// Provides data of the clientConnected event.
	/// </summary>
	internal class TcpConnectionEventArgs : EventArgs
	{
		private string clt;

		/// <summary>
		/// Initializes a new instance of the TcpConnectionEventArgs class.
		/// </summary>
		/// <param name="endPoint">The IP address of the new connected Mac Master.</param>
		public TcpConnectionEventArgs(string endPoint)
		{
			if (endPoint == null)
			{
				throw new ArgumentNullException("endPoint");
			}

			// Null was rejected above, so this check only catches the empty string, which gets a
			// plain ArgumentException rather than ArgumentNullException.
			if (string.IsNullOrEmpty(endPoint))
			{
				throw new ArgumentException("Resources.EmptyEndPoint");
			}

			this.EndPoint = endPoint;
		}

		/// <summary>
		/// Gets or sets the IP address of the connected Mac Master.
		/// </summary>
		public string EndPoint
		{
			get { return this.clt; }
			set { this.clt = value; }
		}
	}
}
