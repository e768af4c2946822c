using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using Minenor.LibElements;

namespace Minenor.LibWeb
{
	/// <summary>
	/// Posts the XML events and heartbeats (HTTP POST, basic authentication) one after the other, in its own thread.
	/// </summary>
	public class PostClient
	{
		private MinenorMonitoringGlobals minenorMonitoringGlobals;
		private Queue<PostInfo> toPost;
		private Thread threadPost;

		public PostClient(MinenorMonitoringGlobals _minenorMonitoringGlobals)
		{
			minenorMonitoringGlobals = _minenorMonitoringGlobals;
			toPost = new Queue<PostInfo>();
		}

		public void AskToPost(PostInfo info)
		{
			if (!minenorMonitoringGlobals.EventPostActivated)
				return;
			lock (toPost)
			{
				toPost.Enqueue(info);
				if (threadPost == null)
				{
					threadPost = new Thread(new ThreadStart(PostLoop));
					threadPost.IsBackground = true;
					threadPost.Start();
				}
				Monitor.Pulse(toPost);
			}
		}

		private void PostLoop()
		{
			while (true)
			{
				PostInfo info;
				lock (toPost)
				{
					while (toPost.Count == 0)
						Monitor.Wait(toPost);
					info = toPost.Dequeue();
				}
				bool ok = Post(info.url, info.login, info.password, info.data, info.timeout);
				if (!ok && !string.IsNullOrEmpty(info.url2))
					ok = Post(info.url2, info.login2, info.password2, info.data, info.timeout2);
				try
				{
					if (info.done != null)
						info.done(ok ? SomeEnum.PostStatus.ok : SomeEnum.PostStatus.busy);
				}
				catch (Exception ex)
				{
					minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
				}
			}
		}

		// true when the server answers 2xx
		private bool Post(string url, string login, string password, byte[] data, uint timeout)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "POST";
				request.ContentType = "text/xml; charset=utf-8";
				request.KeepAlive = false;
				request.Timeout = (int)timeout;
				request.ReadWriteTimeout = (int)timeout;
				if (!string.IsNullOrEmpty(login))
					request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
				request.ContentLength = data.Length;
				using (System.IO.Stream stream = request.GetRequestStream())
					stream.Write(data, 0, data.Length);
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
					return (int)response.StatusCode >= 200 && (int)response.StatusCode < 300;
			}
			catch (Exception ex)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(ex);
				return false;
			}
		}
	}
}
