using System;
using System.Collections;
using System.Text;

namespace Minenor.LibWeb.CompactListener
{
	/// <summary>
	/// This class represents a request
	/// </summary>
	public class Request
	{
		private Hashtable headers;
		private string url_absolutePath;
		private string url_absoluteUri;
		private string url_host;
		private string url_port;
		private string url_dir;
		private string url_file;
		private string url_absolutePath_noparam;
		private string url_parameters;

		public bool valid;

		public string request_string;
		private int index_end_headers;
		private byte [] request_headers_bytes;
		public byte [] request_data_bytes;


		/// <summary>
		/// Adds the bytes to the body of the request
		/// </summary>
		/// <param name="thebytes"></param>
		public void AddDataBytes(byte [] thebytes)
		{
			// Appends by copying into a new array. It needs request_data_bytes to exist, which is
			// only the case once the constructor has found the end of the headers.
			if(thebytes.Length>0)
			{
				byte [] theresult=new byte[request_data_bytes.Length+thebytes.Length];
				System.Buffer.BlockCopy(request_data_bytes,0,theresult,0,request_data_bytes.Length);
				System.Buffer.BlockCopy(thebytes,0,theresult,request_data_bytes.Length,thebytes.Length);
				
				request_data_bytes=theresult;
			}
		}
	
		
		
		

		#region Constructor
		public Request(byte [] readbytes, MinenorMonitoringGlobals minenorMonitoringGlobals)
		{
			headers=new Hashtable();
			url_absolutePath="";
			url_absoluteUri="";
			url_host="";
			url_port="80";
			url_dir="";
			url_file="";
			url_absolutePath_noparam="";
			url_parameters="";

			request_string="";
			index_end_headers=-1;

			try
			{
				request_headers_bytes=readbytes;
				// An empty buffer leaves valid false, with no headers and no body array.
				if(request_headers_bytes.Length==0) { return; }

				//Get the (ASCII) request_string
				request_string = Encoding.ASCII.GetString(request_headers_bytes, 0, request_headers_bytes.Length);

				//Check that we have the whole headers!  They end with empty_line...
				index_end_headers=request_string.IndexOf("\r\n\r\n");

				if(index_end_headers==-1)
				{
					//Position of headers end not found...
					valid=false;
					return;
				}

				valid=true;

				//Split the headers out:
				string these_headers=request_string.Substring(0,index_end_headers);

				//Prepare the bytes for storing the data stored in the request body:
				int data_length=request_headers_bytes.Length-index_end_headers-4;
				// ASCII decoding maps one byte to one character, so the string index is also the
				// byte offset. For example, 100 bytes with the blank line at 60 give a 36-byte
				// body starting at offset 64.
				request_data_bytes=new byte[data_length];

				//Get the actual data at this stage:
				System.Array.Copy(request_headers_bytes,index_end_headers+4,request_data_bytes,0,data_length);




				//Cut the headers into lines
				string [] seglist=these_headers.Split('\n');
		
				//Process the first "title" line here:
				if(seglist[0].IndexOf("HTTP")>-1)
				{
					//seglist[0]: GET /test.aspx?test3=766 HTTP/1.1
			 
					string [] lineparts=seglist[0].Split(' ');
					// Lines are split on '\n' alone. Method and url are recorded only when the
					// first line contains "HTTP".
					headers.Add("method",lineparts[0].ToUpper());
					headers.Add("url",lineparts[1]);
				}


				//Process all other lines here:
				for(int i=1;i<seglist.Length;i++)
				{
					//eg: host: localhost:20080
					int dots_pos=seglist[i].IndexOf(':');
					if(dots_pos>-1)
					{
						// Keys are lowercased, and values start two characters after the colon. A
						// repeated header name throws on Add, and the request ends up invalid.
						headers.Add(seglist[i].Substring(0,dots_pos).ToLower(),seglist[i].Substring(dots_pos+2).TrimEnd('\r'));
					}
				}

				//Modify the URL, eg it could contain just /whatever.ext or even just /
				DisectUriString(((string)Headers["host"])+((string)Headers["url"]));
					
			}
			catch(Exception thee)
			{
				minenorMonitoringGlobals.debug.AddToList_Exceptions(thee);
				valid=false;
			}			
		}
		#endregion
		
		#region Generic functions
		/// <summary>
		/// Modifies instance variables to make them more consitent, including host, port, dir ...
		/// </summary>
		/// <param name="uriString"></param>
		private string GrabHost(string uriString)
		{
			// For example, "localhost:20080/dir/a.aspx?x=1" gives host "localhost", port "20080"
			// and path "/dir/a.aspx?x=1". Without a '/' after the host, the path stays empty and
			// the port stays "80".
			url_absoluteUri=uriString;
			int urlStart=uriString.IndexOf("http://",0);
			if(urlStart>=0)
				uriString=uriString.Substring(urlStart+7,uriString.Length-(urlStart+7));
			if((urlStart=uriString.IndexOf("/"))>0)
			{
				url_host=uriString.Substring(0,urlStart);
				url_absolutePath=uriString.Substring(urlStart);
				if((urlStart=url_host.IndexOf(":"))>0)
				{
					url_port=url_host.Substring(urlStart+1);
					url_host=url_host.Substring(0,urlStart);
				}
				
			}
			url_absolutePath_noparam=url_absolutePath;
			return url_absolutePath;
		}

		//This funtion disects the provided URI
		private void DisectUriString(string uriString)
		{
			//Grab the URL first
			uriString=GrabHost(uriString);

			if(uriString.Length>0)
			{
				//Find the first "?"
				string [] parts=uriString.Split('?');
				// Parameters are kept only when there is exactly one '?'.
				url_parameters="";
				//Check if there are any parameters
				if(parts.Length>1 && parts.Length==2)
				{
					url_parameters=parts[1];
				}
				uriString=parts[0];
				url_absolutePath_noparam=parts[0];

				// "/dir" becomes "/dir/". "/dir/a.aspx" gives file "a.aspx" and leaves "/dir/".
				if(uriString.IndexOf(".")<1 && uriString.EndsWith("/")==false)
				{
					// There are no dots in the whole string and there are no slashes
					// at the end - add a slash at the end
					uriString=uriString+"/";
				}
				else
				{
					if(uriString.IndexOf(".")>0)
					{
						//This is the actual request

						//The parameters have already been split off above

						url_absolutePath_noparam=parts[0];						
						
						url_file=uriString.Substring(uriString.LastIndexOf("/")+1);
					
						uriString=uriString.Remove(uriString.LastIndexOf("/")+1,url_file.Length);
					}
				}
				try
				{
				
				
					//If there is another "/" in the remaining string, take out the middle part as a directory:
					if(!uriString.Equals("") && uriString.IndexOf("/")!=-1 && uriString.Length>1)
					{
						// Takes the text between the first and last '/', so "/a/b/" gives "a/b". A
						// failure here leaves url_dir as it was.
						url_dir=uriString.Substring(uriString.IndexOf("/")+1,uriString.LastIndexOf("/")-1);
					}
					else
					{
						url_dir="";
					}
				}
				catch(Exception)
				{
				}
			}
		}
		#endregion

		#region Getting request properties
		public string DataUTF8
		{
			get	{ return Encoding.UTF8.GetString(request_data_bytes,0,request_data_bytes.Length); }
		}

		public string DataAscii
		{
			get	{ return Encoding.ASCII.GetString(request_data_bytes,0,request_data_bytes.Length); }
		}

		public Hashtable Headers
		{
			get	{ return headers; }
		}

		public string Url_absolutePath
		{
			get	{ return url_absolutePath; }
		}
		public string Url_absolutePathNoParam
		{
			get	{ return url_absolutePath_noparam; }
		}

		public string Url_absoluteUri
		{
			get	{ return url_absoluteUri; }
		}

		public string Url_parameters
		{
			get	{ return url_parameters; }
		}
		
		
		public string Url_host
		{
			get	{ return url_host; }
		}

		public string Url_port
		{
			get	{ return url_port; }
		}
		
		public string Url_dir
		{
			get	{ return url_dir; }
		}

		public string Url_file
		{
			get	{ return url_file; }
		}

		#endregion

	}
}
