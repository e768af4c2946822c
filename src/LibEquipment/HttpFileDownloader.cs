using System;
using System.IO;
using System.Net;
using System.Threading;

using Minenor.LibElements;

namespace Minenor.LibEquipment
{
    // Downloads a file by HTTP GET (with a login and a password if given) into the user upload folder, in a thread
    public class HttpFileDownloader
    {
        MinenorMonitoringGlobals minenorMonitoringGlobals;

        public string url = "";
        public string username = "";
        public string password = "";
        public string destination_file_name = "";
        public bool logInEvents = false;

        public HttpFileDownloader(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public bool StartDownloadInThread()
        {
            if (!Uri.IsWellFormedUriString(url, UriKind.Absolute) || destination_file_name == "")
                return false;

            Thread threadDownload = new Thread(new ThreadStart(Download));
            threadDownload.Priority = ThreadPriority.BelowNormal;
            threadDownload.IsBackground = true;
            threadDownload.Start();
            return true;
        }

        void Download()
        {
            string path = MinenorStaticVars.FlashPath + "\\user\\upload";
            if (MinenorStaticVars.mode_emulator)
                path = "user\\upload";

            try
            {
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                using (WebClient client = new WebClient())
                {
                    if (username != "")
                        client.Credentials = new NetworkCredential(username, password);
                    client.DownloadFile(url, path + "\\" + destination_file_name);
                }
                if (logInEvents)
                    minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), "File Downloaded : " + destination_file_name));
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
                if (logInEvents)
                    minenorMonitoringGlobals.site.AddEvent(new ElementEvent(minenorMonitoringGlobals.site.GetUniqueEventID(), "File Download Error : " + url, SomeEnum.severity_type.minor));
            }
        }
    }
}
