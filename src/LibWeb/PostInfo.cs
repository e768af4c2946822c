using System;
using Minenor.LibElements;

namespace Minenor.LibWeb
{
	/// <summary>
	/// A post to do: the data, the server (url, login, password, timeout in ms), the failover server if any, and who to tell the result.
	/// </summary>
	public class PostInfo
	{
		public delegate void PostDoneDelegate(SomeEnum.PostStatus status);

		public string url;
		public string login;
		public string password;
		public byte[] data;
		public uint timeout;
		public PostDoneDelegate done;
		// failover server: posted to only when the post to the first one fails (null or "" = none)
		public string url2;
		public string login2;
		public string password2;
		public uint timeout2;

		public PostInfo(string _url, string _login, string _password, byte[] _data, uint _timeout, PostDoneDelegate _done)
			: this(_url, _login, _password, _data, _timeout, _done, null, "", "", 0)
		{
		}

		public PostInfo(string _url, string _login, string _password, byte[] _data, uint _timeout, PostDoneDelegate _done,
			string _url2, string _login2, string _password2, uint _timeout2)
		{
			url = _url;
			login = _login;
			password = _password;
			data = _data;
			timeout = _timeout;
			done = _done;
			url2 = _url2;
			login2 = _login2;
			password2 = _password2;
			timeout2 = _timeout2;
		}
	}
}
