/*
 * Wraps an accepted socket and writes raw HTTP/1.1 responses to it. SocketManager holds the
 * socket, a NetworkStream on it and a count of requests still being handled, and it closes the
 * connection when that count falls to zero. HttpProcessorWebResponse builds a header whose
 * authentication challenge, Basic or Digest, follows Authenticator.theAuthenticationMode. It then
 * sends the header and the body as two separate Send calls on the manager's socket. Callers should
 * pair each AddInProcessing with one RemoveInProcessing, because an unmatched remove can close the
 * socket while a response is still owed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

using System.Security.Cryptography;

using Minenor.LibSecurity;

namespace Minenor.LibWeb.CompactListener
{
	/// <summary>
	/// Handler signature for finished requests; WebServer.ProcessData is subscribed with it.
	/// </summary>
	public delegate void CompleteRequestDelegate(object sender, ExtractorEventArgs e);
    


	public class SocketManager
	{
		private Socket aSocket;
		private NetworkStream aStream;
		/// <summary>
		/// Number of requests on this connection not yet answered; it decides when
		/// RemoveInProcessing may close the socket.
		/// </summary>
		private int inProcessing;

		public SocketManager(Socket aSocket)
		{
			this.aSocket = aSocket;
			inProcessing = 0;
			aStream = new NetworkStream(aSocket);
			this.aSocket.Blocking = true;
		}

		public Socket WorkingSocket{
			get{
				return aSocket;
			}
		}

		public NetworkStream WorkingStream{
			get{
				return aStream;
			}
		}

		public void AddInProcessing(){
			inProcessing++;
		}

		public void RemoveInProcessing(){
			inProcessing--;
			try{
				// The socket closes only when no request is pending and no unread bytes are
				// waiting, so a client that already sent another request keeps the connection
				// open. Shutdown(Send) comes before Close so the peer sees the end of the stream,
				// and any exception, such as one from an already closed socket, is ignored.
				if(aSocket.Available == 0 && inProcessing == 0)
				{
					aSocket.Shutdown(SocketShutdown.Send);
					aSocket.Close();
				}
			}
			catch(Exception)
			{  
			}
		}
	}

	
	public class HttpProcessorWebResponse
	{
		private SocketManager aSocketManager; 
		
		public string StatusDescription = "OK";
		public HttpStatusCode StatusCode = HttpStatusCode.OK;
		public string ContentType = "text/html; charset=utf-8";
		public int ContentLength = 0;

		public HttpProcessorWebResponse(SocketManager aSocketManager)
		{
			this.aSocketManager = aSocketManager;
		}

		public HttpProcessorWebResponse(SocketManager aSocketManager, HttpStatusCode code, string description)
		{
			this.aSocketManager = aSocketManager;
			StatusCode = code;
			StatusDescription = description;
		}

		/// <summary>
		/// Returns the status line, the challenge and the fixed headers, ending with a blank line.
		/// In Digest mode the nonce is the local DateTime.Now tick count as 16 zero-padded hex
		/// digits; for example, 255 ticks gives "00000000000000ff". add_stale_true adds
		/// stale="true" to the challenge.
		/// </summary>
		private string GenerateHeader(bool add_stale_true)
		{
			string myHeader;

			if(Authenticator.theAuthenticationMode == Authenticator.AuthenticationMode.Basic_access)
			{
				myHeader = "HTTP/1.1 " + (int)StatusCode + " " + StatusDescription + " \r\nWWW-Authenticate: Basic realm=\"Minenor\" \r\nExpires: Mon, 26 Jul 1997 05:00:00 GMT \r\nServer: Minenor \r\n";
			}
			else
			{
				Random rnd = new Random();

				string time;
				DateTime stamp = DateTime.Now;
				long time_value = stamp.Ticks;
				time = time_value.ToString("x16");

				myHeader = "HTTP/1.1 " + (int)StatusCode + " " + StatusDescription + " \r\n";

				
				if(add_stale_true)
				{
					myHeader += "WWW-Authenticate: Digest realm=\"Minenor\",qop=\"auth,auth-int\",nonce=\"" + time + "\",opaque=\"5ccc069c403ebaf9f0171e9517f40e41\",stale=\"true\"\r\n";
				}
				else
				{
					myHeader += "WWW-Authenticate: Digest realm=\"Minenor\",qop=\"auth,auth-int\",nonce=\"" + time + "\",opaque=\"5ccc069c403ebaf9f0171e9517f40e41\"\r\n";
				}
				myHeader += "Expires: Mon, 26 Jul 1997 05:00:00 GMT \r\n";
				myHeader += "Server: Minenor \r\n";
			}
			
			// An empty body gets neither Content-Type nor Content-Length.
			if(ContentLength > 0){
				myHeader += "Content-Type: " + ContentType + " \r\n";
				myHeader += "Content-Length: " + ContentLength + " \r\n";
			}
			myHeader += "\r\n";
			
			return myHeader;	
		}

		//it encodes utf-8
		public void SendToClient(string sendData, SocketManager aSocketManager, bool AddStaleTrue)
		{
			try
			{
				// ContentLength counts UTF-8 bytes, not characters, so "é" adds 2; it must be set
				// before GenerateHeader reads it.
				byte[] bodyData = Encoding.UTF8.GetBytes(sendData);
				ContentLength = bodyData.Length;

				byte[] headerData = Encoding.UTF8.GetBytes(GenerateHeader(AddStaleTrue));
				
				SendData(headerData, bodyData, aSocketManager);
			}
			catch(Exception)
			{
			}
		}

		//it doesn't encode utf-8
		public void SendToClient(byte[] sendData, SocketManager aSocketManager, bool AddStaleTrue)
		{
			// Unlike the string overload, this one has no catch, so a null array throws back to
			// the caller.
			ContentLength = sendData.Length;

			byte[] headerData = Encoding.UTF8.GetBytes(GenerateHeader(AddStaleTrue));
				
			SendData(headerData, sendData, aSocketManager);
		}

		private void SendData(byte[] headerData, byte[] sendData, SocketManager aSocketManager)
		{
			try
			{
				// Send errors are swallowed and a disconnected socket is skipped, so the caller is
				// never told whether anything was sent.
				if(aSocketManager.WorkingSocket.Connected)
				{
					aSocketManager.WorkingSocket.Send(headerData);
					aSocketManager.WorkingSocket.Send(sendData);
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
