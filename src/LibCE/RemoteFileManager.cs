using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Minenor.LibCE
{
    // the files of the flash disk, for manage_files.html, files.txt and files.xml; the files are downloaded under files/
    public static class RemoteFileManager
    {
        // name of each file relative to the flash disk (user\upload\x.txt) and its file; the program's Windows names
        // (\FlashDisk\user\...) are literal names in the working folder under Mono, and the flash disk is the working folder in the emulator
        static SortedDictionary<string, FileInfo> GetFlashDiskFiles()
        {
            string root = MinenorStaticVars.mode_emulator ? "" : MinenorStaticVars.FlashPath + "\\";
            SortedDictionary<string, FileInfo> files = new SortedDictionary<string, FileInfo>(StringComparer.OrdinalIgnoreCase);
            string current = Directory.GetCurrentDirectory();
            foreach (string path in Directory.GetFiles(current, "*", SearchOption.AllDirectories))
            {
                string name = path.Substring(current.Length + 1).Replace('/', '\\').Replace("\\\\", "\\");
                if (name.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    files[name.Substring(root.Length)] = new FileInfo(path);
            }
            return files;
        }

        public static string GetHtml(MinenorMonitoringGlobals minenorMonitoringGlobals)
        {
            StringBuilder html = new StringBuilder("<table class=\"centered-table\">");
            html.Append("<tr><th class=\"line_name\">File</th><th class=\"line_name\">Size</th><th class=\"line_name\">Date</th></tr>");
            foreach (KeyValuePair<string, FileInfo> file in GetFlashDiskFiles())
            {
                string url = "files/" + file.Key.Replace('\\', '/');
                html.Append("<tr><th class=\"cell_left\"><a href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(url) + "\">" + System.Web.HttpUtility.HtmlEncode(file.Key) + "</a></th>");
                html.Append("<th class=\"cell_left\">" + file.Value.Length + "</th>");
                html.Append("<th class=\"cell_left\">" + file.Value.LastWriteTime.ToString("s") + "</th></tr>");
            }
            html.Append("</table>");
            html.Append("<form enctype=\"multipart/form-data\" action=\"upload.cgi\" method=\"post\"><p>Upload a file into user\\upload: ");
            html.Append("<input name=\"uploadedfile\" type=\"file\"/> <input type=\"submit\" value=\"Upload File\"/></p></form>");
            return html.ToString();
        }

        public static string GetListOfAllFilesInFlashDisk(MinenorMonitoringGlobals minenorMonitoringGlobals)
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, FileInfo> file in GetFlashDiskFiles())
                text.Append(file.Key + "\t" + file.Value.Length + "\t" + file.Value.LastWriteTime.ToString("s") + "\r\n");
            return text.ToString();
        }

        public static MemoryStream GetXmlFiles(MinenorMonitoringGlobals minenorMonitoringGlobals)
        {
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false));
            writer.WriteStartDocument();
            writer.WriteStartElement("files");
            foreach (KeyValuePair<string, FileInfo> file in GetFlashDiskFiles())
            {
                writer.WriteStartElement("file");
                writer.WriteAttributeString("name", file.Key);
                writer.WriteAttributeString("size", file.Value.Length.ToString());
                writer.WriteAttributeString("date", file.Value.LastWriteTime.ToString("s"));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            return stream;
        }
    }
}
