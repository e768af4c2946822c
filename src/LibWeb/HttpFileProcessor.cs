/*
 * Serves HTTP GET and POST requests for a monitoring web server. It turns each parsed request into
 * a byte or text body and sends it through the request's response object. ActivateGET strips
 * trailing .zip and .xls markers from the file name and parses the query string into a hashtable.
 * It then picks one source by directory or file name: a user website file, a raw file under the
 * flash path, an embedded resource, a generated HTML page, a text dump, an XML document, a CSV or
 * wiki text. A null body becomes a 404, otherwise it is optionally zipped and sent. ActivatePOST
 * handles template submission, file upload, value setting and XML configuration, and finishes with
 * a status 200 reply. GetCustom fills placeholder tags from site values for both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Minenor.LibWeb
{
    /// <summary>
    /// The only field is the globals reference given at construction, and every request detail
    /// lives in locals of the handler methods.
    /// </summary>
    public class HttpFileProcessor
    {
        /// <summary>
        /// Shared application objects reached for every response: site model, HTML and XML
        /// generators, debug lists, cANOpen, snmp, license, time and manual.
        /// </summary>
        MinenorMonitoringGlobals minenorMonitoringGlobals;
        public HttpFileProcessor( MinenorMonitoringGlobals _minenorMonitoringGlobals )
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }
        /// <summary>
        /// Replaces every placeholder of the form &lt;#minenor# data=PATH&gt; in shtml with the
        /// site value at PATH, read with the caller's auth id. Each pass finds the first remaining
        /// tag, asks site.GetValue, then uses String.Replace, so all identical tags go at once. The
        /// loop ends when no tag start is left. A denied read writes ACCESS_DENIED and any other
        /// non-OK code writes "PATH NOT EXISTS". Example: '&lt;#minenor# data=/site/x&gt;' whose
        /// value is 12 becomes '12'.
        /// </summary>
        public void GetCustom( ref String shtml, Minenor.LibWeb.CompactListener.HttpProcessorWebRequest HttpReq  )
        {
            // The data path is everything between this start marker and the first following '>',
            // so a path itself cannot contain '>'.
            String balise_start = "<#minenor# data=";
            String balise_end = ">";
            while( true )
            {
                // Searching from index 0 each time works because every pass removes the tag just
                // found, so the next match is a new tag.
                int pos1 = shtml.IndexOf( balise_start, 0 );
                if( pos1 == -1 ) break;
                int pos2 = shtml.IndexOf( balise_end, pos1 + balise_start.Length );
                // Example: for '<#minenor# data=abc>' at pos1 0, the start marker is 16 characters
                // and pos2 is 19, so the substring starts at 16 and takes 19 - 0 - 16 = 3
                // characters, 'abc'.
                String data_requested = shtml.Substring( pos1 + balise_start.Length, pos2 - pos1 - balise_start.Length );
                String valuetoset = "";
                // GetValue fills valuetoset by ref and returns a status code. Only OK keeps the
                // returned text.
                Minenor.LibElements.SomeEnum.SetValueCode setvaluecode = minenorMonitoringGlobals.site.GetValue( data_requested, ref valuetoset, HttpReq.Auth_id );
                if( setvaluecode != Minenor.LibElements.SomeEnum.SetValueCode.OK )
                {
                    if( setvaluecode == Minenor.LibElements.SomeEnum.SetValueCode.ACCESS_DENIED )
                        valuetoset = "ACCESS_DENIED";
                    else
                        valuetoset = data_requested + " NOT EXISTS";
                }
                // Rebuilding the exact tag text rather than cutting at pos1/pos2 lets one call
                // replace every repeat of the same tag.
                shtml = shtml.Replace( balise_start + data_requested + balise_end, valuetoset );
            }
            return;
        }

        // true when path, once its ".." are resolved as Windows does, stands inside folder
        private static bool IsInsideFolder(String folder, String path)
        {
            // Backslashes become the host separator before GetFullPath, so '..' segments resolve
            // on any host. The trailing separator is trimmed so the prefix test below adds exactly
            // one.
            String basePath = System.IO.Path.GetFullPath(folder.Replace('\\', System.IO.Path.DirectorySeparatorChar)).TrimEnd(System.IO.Path.DirectorySeparatorChar);
            String target = System.IO.Path.GetFullPath(path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            return target.StartsWith(basePath + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the body for one GET and sends it. No bytes from any branch means 404, and
        /// get.txt adds the 401 and 400 replies. Branch order matters: custom and files directories
        /// first, then embedded resources by name, then names matched by extension or exact value.
        /// </summary>
        public void ActivateGET(Minenor.LibWeb.CompactListener.HttpProcessorWebRequest HttpReq)
        {
            // bData holds raw file reads. bData1 is the body actually sent, and leaving it null is
            // how a branch signals "not found".
            Byte[] bData = null;
            Byte[] bData1 = null;
            String sFile = HttpReq.TheRequest.Url_file;
            // Set to "zip" when the URL asked for a zipped copy; compression is applied once, just
            // before sending.
            String compress = "none";
            // Everything from the first '.zip' on is dropped, but only if a dot precedes it.
            // 'index.html.zip' serves index.html zipped, while 'archive.zip' has no earlier dot
            // and is looked up unchanged.
            int pos_zip = sFile.IndexOf(".zip");
            if (pos_zip != -1)
            {
                if (sFile.Substring(0,pos_zip).IndexOf('.') != -1) // if there is something before .zip, for example index.html.zip
                {
                    compress = "zip";
                    sFile = sFile.Substring(0, pos_zip);
                }
            }
            bool excel_file = false;
            // Any '.xls' marks an Excel request and is cut off with all that follows.
            // 'data.xml.xls' becomes 'data.xml' with excel_file set. The flag reaches only the two
            // XML generator calls below.
            int pos_ext = sFile.IndexOf(".xls");
            if (pos_ext != -1)
            {
                excel_file = true;
                sFile = sFile.Substring(0, pos_ext);
            }
            // Root or empty requests are answered with redirect.html, which then goes through the
            // same lookup chain as any other name.
            if (sFile == "/" || sFile == null || sFile == "")
                sFile = "redirect.html";
            // Query parameters by name. Values are split exactly as given, with no decoding here,
            // and pairs with no '=' are skipped.
            System.Collections.Hashtable hash = new System.Collections.Hashtable();
            bool fullhtml = true;
            if (HttpReq.TheRequest.Url_parameters != null)
            {
                string param = HttpReq.TheRequest.Url_parameters;
                string[] pairs = param.Split('&');
                for (int i = 0; i < pairs.Length; i++)
                {
                    // Splits on the first '=' only, so 'path=a=b' stores key 'path' with value
                    // 'a=b'.
                    int j = pairs[i].IndexOf('=');
                    if (j > -1)
                        hash.Add(pairs[i].Substring(0, j), pairs[i].Substring(j + 1));
                }
                // fullhtml=false sends generated HTML fragments without the DOCTYPE/head/body
                // wrapper added further down.
                if (hash.Contains("fullhtml") && hash["fullhtml"].ToString() == "false")
                    fullhtml = false;
            }
            // Language code passed to every generator and to translations. It defaults to EN
            // unless a lang parameter is given.
            String language = "EN";
            if( hash.Contains( "lang" ) )
                language = hash[ "lang" ].ToString();
            // Only the first directory segment picks the custom and files branches. Url_dir
            // 'custom/sub' gives dirTab[0] 'custom'.
            String[] dirTab = HttpReq.TheRequest.Url_dir.Split( '/' );
            // User website pages are read from user\website under the flash path, or relative in
            // emulator mode. Text pages get their placeholder tags filled, while Flash files are
            // sent as raw bytes.
            if (dirTab[0] == "custom")
            {
                String all_the_file = "";
                // upload.html is a built-in form rather than a disk file. It posts a multipart
                // file field named uploadedfile.
                if (sFile == "upload.html")
                    all_the_file = "<html><head><title>Ma page</title></head><body><form enctype=\"multipart/form-data\" action=\"http://127.0.0.1:82/custom/toto.html\" method=\"POST\"><input type=\"hidden\" name=\"MAX_FILE_SIZE\" value=\"100000\" />Choose a file to upload: <input name=\"uploadedfile\" type=\"file\" id=\"MyFile\"/><br /><input type=\"submit\" value=\"Upload File\" /></form></body></html>";
                else
                {
                    {
                        String oneline = "";
                        try
                        {
                            String filename = "";
                            // In emulator mode the path stays relative to the working directory;
                            // otherwise it is rooted at FlashPath.
                            if (!MinenorStaticVars.mode_emulator)
                            {
                                filename = MinenorStaticVars.FlashPath + "\\";
                            }
                            // folder is the allowed root used by the containment check below.
                            String folder = filename + @"user\website";
                            // The URL directory is kept whole, including its 'custom' segment.
                            // Url_dir 'custom/sub' with 'a.html' gives
                            // ...user\website\custom\sub\a.html.
                            filename += @"user\website\" + HttpReq.TheRequest.Url_dir.Replace("/", @"\") + @"\" + sFile;
                            // Rejects paths that resolve outside the website folder. The exception
                            // lands in the catch below, so a non-Flash request gets the message as
                            // page text rather than an error status.
                            if (!IsInsideFolder(folder, filename))
                                throw new UnauthorizedAccessException("Requested path is outside the website folder.");
                            // Flash content is binary and is read whole into bData, skipping the
                            // line reader and placeholder filling.
                            if (HttpReq.MimeType == "application/x-shockwave-flash")
                            {
                                System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                                Int64 bytes = new System.IO.FileInfo(filename).Length;
                                bData = br.ReadBytes((Int32)bytes);
                                br.Close();
                                fs.Close();
                            }
                            else
                            {
                                // Text is read line by line and rejoined with '\n'. CRLF endings
                                // become LF, every non-empty file ends with a newline, and an
                                // empty file stays "".
                                System.IO.StreamReader istream = new System.IO.StreamReader(filename);
                                while ((oneline = istream.ReadLine()) != null)
                                {
                                    all_the_file += oneline + "\n";
                                }
                                istream.Close();
                            }
                        }
                        catch (Exception exc)
                        {
                            // Any failure, such as a missing file or a rejected path, becomes the
                            // body text instead of a 404.
                            all_the_file = "Exception: " + exc.Message;
                        }
                    }
                }
                // The request's MIME type, not the file name, decides binary versus text handling
                // here.
                if (HttpReq.MimeType == "application/x-shockwave-flash")
                {
                    // If the Flash read failed, bData is still null and the request ends as 404.
                    bData1 = bData;
                }
                else
                {
                    // Placeholders are filled before encoding, so site values appear in the UTF-8
                    // body.
                    GetCustom( ref all_the_file, HttpReq );
                    System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                    bData1 = asd.GetBytes(all_the_file);
                }
            }
            else if (dirTab.Length > 0 && dirTab[0] == "files")
            {
                try
                {
                    String filename = "";
                    if (!MinenorStaticVars.mode_emulator)
                    {
                        filename = MinenorStaticVars.FlashPath + "\\";
                    }
                    // Drops six characters, the length of 'files\', which also removes 'files/'.
                    // Url_dir 'files/logs' with 'a.txt' gives 'logs\a.txt' under the root. A bare
                    // 'files' directory is shorter than six characters, so Substring throws and
                    // the catch yields 404.
                    filename += HttpReq.TheRequest.Url_dir.Substring("files\\".Length).Replace("/", "\\") + "\\" + sFile;
                    // Containment is checked against FlashPath itself, or '.' in emulator mode.
                    if (!IsInsideFolder(MinenorStaticVars.mode_emulator ? "." : MinenorStaticVars.FlashPath, filename))
                        throw new UnauthorizedAccessException("Requested path is outside the files folder.");
                    // The whole file is read in one call, and the same bytes become the body.
                    System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                    Int64 bytes = new System.IO.FileInfo(filename).Length;
                    bData = br.ReadBytes((Int32)bytes);
                    br.Close();
                    fs.Close();
                    bData1 = bData;
                }
                catch (Exception)
                {
                }
            }
            else if (Minenor.LibWeb.Embedded_Ressources.RessourceExist(sFile))
            {
                bData1 = Minenor.LibWeb.Embedded_Ressources.GetRessource(sFile);
            }
            else if (sFile.EndsWith(".html"))
            {
                StringBuilder html = new System.Text.StringBuilder("");
                // content.html and config.html both use AppendHTML and differ only in its third
                // argument, which is true for config.html. The optional path parameter selects the
                // starting point.
                if (sFile == "content.html" || sFile == "config.html")
                {
                    String param_path = "";
                    if (hash.Contains("path"))
                        param_path = hash["path"].ToString();

                    if (sFile == "content.html")
                        minenorMonitoringGlobals.html_Generator.AppendHTML( ref html, param_path, false, hash, true, HttpReq.Auth_id, language  );
                    else
                        minenorMonitoringGlobals.html_Generator.AppendHTML( ref html, param_path, true, hash, true, HttpReq.Auth_id, language );
                }
                else if (sFile == "manual.html")
                {
                    String param_path = "";
                    if (hash.Contains("path"))
                        param_path = hash["path"].ToString();
                    // The manual page takes the same optional path parameter plus the whole query
                    // table.
                    minenorMonitoringGlobals.html_Generator.AppendManual(ref html, param_path, true, hash, HttpReq.Auth_id, language);
                }
                else if (sFile == "index.html")
                    HTML_Generator.AppendHtmlIndex(ref html, language);
                else if (sFile == "index2.html")
                    minenorMonitoringGlobals.html_Generator.AppendHtmlIndex2( ref html, hash, HttpReq.Auth_login, HttpReq.Auth_id, language );
                else if (sFile == "head.html")
                    HTML_Generator.AppendHtmlIndexHead(ref html, language);
                else if (sFile == "treeview.html")
                    minenorMonitoringGlobals.html_Generator.AppendTreeViewHtml(ref html, true, language);
                else if (sFile == "leftmenu.html")
                    minenorMonitoringGlobals.html_Generator.AppendLeftMenu(ref html, HttpReq.Auth_login, true, language);
                else if (sFile == "summary.html")
                    minenorMonitoringGlobals.html_Generator.AppendSummary(ref html, language);
                else if (sFile == "advanced.html")
                    minenorMonitoringGlobals.html_Generator.AppendAdvancedHtml(ref html, true);
                else if (sFile == "rectifier_efficiency.html")
                    html.Append(LibModels.DaltaliaProducts.HMTL_Rectifier_Efficiencies());
                else if (sFile == "manage_files.html")
                    html.Append(Minenor.LibCE.RemoteFileManager.GetHtml(minenorMonitoringGlobals));
                else if (sFile == "efficiency_analysis.html")
                {
                    String RectModel = "";
                    // rectPresent defaults to 4. A RectPresent parameter goes through
                    // TryParseAndWriteUInt with 1 and 20 as its bounds arguments, and RectModel
                    // defaults to empty.
                    UInt32 rectPresent = 4;
                    if (hash.ContainsKey("RectModel"))
                        RectModel = (string)hash["RectModel"];
                    if (hash.ContainsKey("RectPresent"))
                        Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt((String)hash["RectPresent"], ref rectPresent, 1, 20);
                    Minenor.LibModels.RectifierModel2.AppendAdvancedHtml(ref html, true, RectModel, rectPresent);
                }
                else if (sFile == "logout.html")
                    HTML_Generator.GetLogout(ref html);

                // Length > 1 rather than > 0: a result of at most one character is treated as
                // empty and served as 404.
                if (html.Length > 1)
                {
                    // Wraps the fragment in an XHTML page with a translated title and a UTF-8 meta
                    // tag. Only index, index2, manual and manage_files get style.css, and only
                    // index.html gets the two scripts.
                    if (fullhtml)
                    {
                        StringBuilder shtml = new StringBuilder("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">");
                        shtml.Append( "<html xmlns=\"http://www.w3.org/1999/xhtml\" lang=\"en\" xml:lang=\"en\">" );
                        shtml.Append("<head>");
                        shtml.Append("<title>" + Minenor.Languages.CStr.Translate( "Comp@s : the FendaZo Monitoring System", language ) + "</title>");
                        shtml.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/>");
                        if ( sFile == "index.html" || sFile == "index2.html" || sFile == "manual.html" || sFile=="manage_files.html" )
                            shtml.Append( "<link rel=\"stylesheet\" href=\"./style.css\" type=\"text/css\"/>" );
                        if (sFile == "index.html")
                        {
                            shtml.Append("<script type=\"text/javascript\" src=\"prototype.js\"></script>");
                            shtml.Append("<script type=\"text/javascript\" src=\"functions.js\"></script>");
                        }
                        shtml.Append("</head><body>");
                        // StringBuilder.Append returns the same builder, so html now refers to the
                        // wrapper holding the fragment, and the closing tags follow it.
                        html = shtml.Append(html);
                        html.Append("</body></html>");
                    }
                    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                    if ( html.Length > 1 )
                        bData1 = encoding.GetBytes(html.ToString());
                }
            }
            else if (sFile == "get.txt")
            {
                // Returns one value as plain text: the path parameter, empty if absent, is read
                // with the caller's auth id. OK sends the value, ACCESS_DENIED answers 401 and any
                // other code answers 400. Both errors return early, so no 404 follows.
                String valuetoget = "";
                String param_path = "";
                if (hash.Contains("path"))
                    param_path = hash["path"].ToString();
                Minenor.LibElements.SomeEnum.SetValueCode setvaluecode = minenorMonitoringGlobals.site.GetValue(param_path, ref valuetoget, HttpReq.Auth_id);
                if (setvaluecode == Minenor.LibElements.SomeEnum.SetValueCode.OK)
                {
                    System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                    bData1 = asd.GetBytes(valuetoget);
                }
                else
                {
                    if (setvaluecode == Minenor.LibElements.SomeEnum.SetValueCode.ACCESS_DENIED)
                    {
                        Minenor.LibWeb.CompactListener.HttpErrors.Error(ref HttpReq, "Unauthorized", HttpStatusCode.Unauthorized);
                        return;
                    }
                    else
                    {
                        Minenor.LibWeb.CompactListener.HttpErrors.Error(ref HttpReq, "Bad Request", HttpStatusCode.BadRequest);
                        return;
                    }
                }
            }
            else if (sFile == "threads.txt")
            {
                // Each debug dump name maps to one getter on the debug object. Its builder is
                // encoded as UTF-8 and sent unchanged, and the same pattern repeats for the
                // following .txt names.
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_threads();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "exceptions.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_exceptions();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "weblog.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_weblog();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "debug.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_debug();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "debug_regulation.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_debug_regulation();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "debug_can.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_debug_can();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "debug_can_all.txt")
            {
                StringBuilder text = minenorMonitoringGlobals.debug.GetText_debug_can_all();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "bandwidth.txt")
            {
                // Bandwidth statistics come from the cANOpen object instead of the debug lists.
                StringBuilder text = minenorMonitoringGlobals.cANOpen.GetBandwithStat();
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "files.txt")
            {
                // The flash disk file listing is built as one string by RemoteFileManager.
                String text = Minenor.LibCE.RemoteFileManager.GetListOfAllFilesInFlashDisk(minenorMonitoringGlobals);
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text);
            }
            else if (sFile == "timezones.txt")
            {
                // Zones are sorted with the default string comparer, then written one per CRLF
                // line under a header line.
                List<string> lofZones = minenorMonitoringGlobals.time.GetTimeZones();
                lofZones.Sort();
                StringBuilder text = new StringBuilder("Available TimeZones:\r\n");
                foreach (String localstr in lofZones)
                {
                    text.Append(localstr + "\r\n");
                }
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile == "getod.txt")
            {
                // The id must pass TryParseAndWriteUInt with bounds 0 and 140. A missing or
                // rejected id yields the body 'error' with status 200, not an HTTP error.
                String idstr = "";
                UInt32 value = 0;
                StringBuilder text = new StringBuilder("");
                if (hash.Contains("id"))
                {
                    idstr = hash["id"].ToString();
                    if (Minenor.LibElements.SomeFunctions.TryParseAndWriteUInt(idstr, ref value, 0, 140))
                    {
                        text.Append(minenorMonitoringGlobals.cANOpen.GetODOfId(value));
                    }
                    else
                        text.Append("error");
                }
                else
                    text.Append("error");
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile.EndsWith(".mib"))
            {
                // Only the three names listed produce a MIB. Any other .mib leaves the builder
                // empty, which encodes to a zero-length array, so an empty 200 response is sent
                // rather than 404.
                StringBuilder text = new StringBuilder("");
                if (sFile == "SolmeliaMinenor.mib" || sFile == "DaltaliaMinenor.mib" || sFile == "Minenor.mib")
                {
                    // Environment.TickCount counts milliseconds, so the logged difference is the
                    // MIB build time in ms.
                    int tickcount = Environment.TickCount;
                    minenorMonitoringGlobals.snmp.AddMibToStringBuilder(ref text);
                    minenorMonitoringGlobals.debug.AddToList_Debug("MIB Generation Ticks: " + (Environment.TickCount - tickcount));
                }
                System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                bData1 = asd.GetBytes(text.ToString());
            }
            else if (sFile.EndsWith(".xml"))
            {
                // in case there is only a xml attribute / construction, we return null so text / xml will be empty and will return http 404
                System.Xml.XmlDocument xmlDoc = null;
                // Branches below set at most one of these. A stream wins over a document, and
                // neither set means 404.
                System.IO.MemoryStream xmlStream = null;
                // if file's name is definied in the code, we process it 
                if (sFile == "site.xml" || sFile == "energy_system.xml" || sFile == "dc_system.xml" || sFile == "dc_system1.xml" || sFile == "dc_system2.xml" ||
                    sFile == "description.xml" || sFile == "alarm.xml" || sFile == "event.xml" || sFile == "data.xml" || sFile == "data_record.xml" || sFile == "config.xml" || sFile=="control.xml" )
                {
                    // level defaults to 10. A non-numeric level parameter throws in int.Parse and
                    // is logged, and the default is kept.
                    int intinput = 10; // level by default
                    bool addDescription = true;
                    bool addAlarm = true;
                    bool addAlarm_unactive = true;
                    bool addEvents = true;
                    bool addData = true;
                    bool addRecord = false;
                    bool addConfiguration = true;
                    bool addControl = false;
                    bool help = false;
                    bool notable = false;
                    int newEvents = 0;
                    string path = "";
                    if (hash.Contains("level"))
                    {
                        try
                        {
                            intinput = int.Parse(hash["level"].ToString());
                        }
                        catch (Exception exc)
                        {
                            minenorMonitoringGlobals.debug.AddToList_Exceptions(exc);
                        }
                    }
                    // Each single-section file turns on only its own section. site.xml,
                    // energy_system.xml and the dc_system files keep the defaults: description,
                    // alarms, events, data and configuration on, records and control off. Inactive
                    // alarms stay on for all files.
                    if (sFile == "description.xml")
                    {
                        addDescription = true;
                        addAlarm = false;
                        addEvents = false;
                        addData = false;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = false;
                    }
                    else if (sFile == "alarm.xml")
                    {
                        addDescription = false;
                        addAlarm = true;
                        addEvents = false;
                        addData = false;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = false;
                    }
                    else if (sFile == "event.xml")
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = true;
                        addData = false;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = false;
                    }
                    else if (sFile == "data.xml")
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = false;
                        addData = true;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = false;
                    }
                    else if (sFile == "data_record.xml")
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = false;
                        addData = false;
                        addRecord = true;
                        addConfiguration = false;
                        addControl = false;
                    }
                    else if (sFile == "config.xml")
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = false;
                        addData = false;
                        addRecord = false;
                        addConfiguration = true;
                        addControl = false;
                    }
                    else if (sFile == "control.xml")
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = false;
                        addData = false;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = true;
                    }



                    // Order matters: notable clears every section first, then explicit parameters
                    // can turn single sections back on. alarm.xml?notable=true&data=true yields
                    // data only.
                    SetTrueFalse("notable", ref hash, ref notable);
                    if (notable) // if notable, show no table !
                    {
                        addDescription = false;
                        addAlarm = false;
                        addEvents = false;
                        addData = false;
                        addRecord = false;
                        addConfiguration = false;
                        addControl = false;
                    }
                    // Each section accepts several parameter names. When more than one is given,
                    // the later call in this list wins, so config=false&config_table=true leaves
                    // configuration on.
                    SetTrueFalse("description", ref hash, ref addDescription);
                    SetTrueFalse("description_table", ref hash, ref addDescription);
                    SetTrueFalse("alarm", ref hash, ref addAlarm);
                    SetTrueFalse("alarm_table", ref hash, ref addAlarm);
                    SetTrueFalse("alarm_unactive", ref hash, ref addAlarm_unactive);
                    SetTrueFalse("event", ref hash, ref addEvents);
                    SetTrueFalse("event_table", ref hash, ref addEvents);
                    SetTrueFalse("data", ref hash, ref addData);
                    SetTrueFalse("data_table", ref hash, ref addData);
                    SetTrueFalse("data_record", ref hash, ref addRecord);
                    SetTrueFalse("data_record_table", ref hash, ref addRecord);
                    SetTrueFalse("config", ref hash, ref addConfiguration);
                    SetTrueFalse("configuration", ref hash, ref addConfiguration);
                    SetTrueFalse("config_table", ref hash, ref addConfiguration);
                    SetTrueFalse("configuration_table", ref hash, ref addConfiguration);
                    SetTrueFalse("control", ref hash, ref addControl);
                    SetTrueFalse("control_table", ref hash, ref addControl);
                    SetTrueFalse("help", ref hash, ref help);
                    // newEvents stays 0 unless TryParseAndWriteInt writes it. It is called with
                    // bounds 0 and 100.
                    if( hash.ContainsKey( "newEvents" ) )
                        Minenor.LibElements.SomeFunctions.TryParseAndWriteInt( hash[ "newEvents" ].ToString(), ref newEvents, false, 0, 100 );
                    if (hash.ContainsKey("path"))
                        path = (string)hash["path"];

                    // An explicit path parameter overrides the entry point implied by the file
                    // name. site.xml and the single-section files otherwise start from an empty
                    // entry point.
                    String entryPoint = "";
                    if (path != "")
                        entryPoint = path;
                    else if (sFile == "energy_system.xml")
                        entryPoint = "/site/energy_system";
                    else if (sFile == "dc_system.xml" || sFile == "dc_system1.xml")
                        entryPoint = "/site/energy_system/1/dc_system/1/";
                    else if (sFile == "dc_system2.xml")
                        entryPoint = "/site/energy_system/1/dc_system/2/";

                    // Level, section flags, inactive alarms, newEvents, auth id, help and the
                    // Excel flag all go into one call, which returns the serialized document as a
                    // memory stream.
                    xmlStream = minenorMonitoringGlobals.xMLGenerator.GetXMLTextWriterMemoryStream(entryPoint, intinput, addDescription, addAlarm, addEvents, addData, addRecord, addConfiguration, addControl, addAlarm_unactive, newEvents, HttpReq.Auth_id, help, false, excel_file);
                }
                else if (sFile == "configuration.xml")
                {
                    // Fixed export that ignores the query. By position with the call above: level
                    // 3 from the empty entry point, with description, alarms, data, configuration,
                    // control and inactive alarms on and events and records off. Only the auth id
                    // and the .xls flag vary.
                    xmlStream = minenorMonitoringGlobals.xMLGenerator.GetXMLTextWriterMemoryStream("", 3, true, true, false, true, false, true, true, true, 0, HttpReq.Auth_id, false, false, excel_file);
                }
                else if (sFile == "files.xml")
                {
                    xmlStream = Minenor.LibCE.RemoteFileManager.GetXmlFiles(minenorMonitoringGlobals);
                }
                else if (sFile == "chart_data.xml")
                {
                    // Needs a query string with path. A Hashtable indexer returns null for a
                    // missing key, so a missing path gives no document and ends as 404.
                    if (HttpReq.TheRequest.Url_parameters != null && hash["path"] != null)
                    {
                        String param_path = hash["path"].ToString();
                        xmlDoc = minenorMonitoringGlobals.xMLGenerator.BuildXMLforChart(param_path, hash, language);
                    }
                }
                else if (sFile == "chart_battery.xml")
                {
                    // The battery chart needs only a query string, and the whole parameter table
                    // is passed on.
                    if (HttpReq.TheRequest.Url_parameters != null)
                    {
                        xmlDoc = Minenor.LibElements.ElementBatteryDischargingRecord.BuildXMLforChart(hash, language);
                    }
                }
                else if (sFile == "chart_efficiency.xml")
                {
                    // Same rule for the efficiency chart: any query string, whole table passed.
                    if (HttpReq.TheRequest.Url_parameters != null)
                    {
                        xmlDoc = Minenor.LibModels.RectifierModel2.BuildXMLforChart(hash, language);
                    }
                }
                else if (sFile.StartsWith("manual"))
                {
                    // Any other .xml starting with 'manual' is looked up by its full file name.
                    xmlDoc = minenorMonitoringGlobals.manual.GetXmlmanual(sFile);
                }

                if (xmlStream != null)
                    bData1 = xmlStream.ToArray();
                else if (xmlDoc != null)
                {
                    // saving the binary representation of the file in Byte[] bData1
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    // The DOM is written indented as UTF-8 into memory.
                    System.Xml.XmlTextWriter myWriter = new System.Xml.XmlTextWriter(ms, System.Text.Encoding.UTF8);
                    myWriter.Formatting = System.Xml.Formatting.Indented;
                    xmlDoc.WriteTo(myWriter);
                    myWriter.Flush();
                    // Writing leaves the position at the end, so the stream is rewound before it
                    // is copied into a buffer of its full length.
                    ms.Position = 0;
                    bData1 = new Byte[ms.Length];
                    System.IO.BinaryReader br = new System.IO.BinaryReader(ms);
                    int bytetempsyst = br.Read(bData1, 0, (int)bData1.Length);
                    br.Close();
                }
            }
            else if (sFile.EndsWith(".csv"))
            {
                // Matches any name ending in data_record.csv. The equipment comes from the path
                // parameter, falling back to DC system 1 of energy system 1. period and type
                // default to empty.
                if ( sFile.EndsWith( "data_record.csv" ) )
                {
                    Minenor.LibEquipment.Equipment cal = null;
                    if( hash[ "path" ] != null )
                        cal = minenorMonitoringGlobals.site.GetEquipment( hash[ "path" ].ToString() );
                    if (cal == null && minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1] != null)
                        cal = minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1];
                    String period = "";
                    if( hash[ "period" ] != null )
                        period = hash[ "period" ].ToString();
                    String flagsname1 = "";
                    if( hash[ "type" ] != null )
                        flagsname1 = hash[ "type" ].ToString();
                    StringBuilder text = new StringBuilder("");
                    // The CSV is produced only when the license has the Asset option. Otherwise
                    // the translated 'License Required' text is sent with status 200.
                    if( minenorMonitoringGlobals.myLicense.HasOption( Minenor.LibElements.SomeEnum.LicOptions.Asset ) )
                        text.Append( cal.GetCSVFile( period, flagsname1 ) );
                    else
                        text.Append( Minenor.Languages.CStr.Translate( "License Required", language ) );
                    System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                    // A body of at most one character is left null and becomes 404.
                    if( text.Length > 1 )
                        bData1 = asd.GetBytes(text.ToString());
                }
                else if ( sFile.EndsWith("translation.csv" ) )
                {
                    // Index of the requested language code in LANGArray. It stays -1 when the
                    // array is null or the code is not found.
                    int languageindex = -1;
                    if( Minenor.Languages.dicoline.LANGArray != null )
                    {
                        for ( int ii = 0; ii < Minenor.Languages.dicoline.LANGArray.Length; ii++ )
                        {
                            if (Minenor.Languages.dicoline.LANGArray[ii] == language)
                            {
                                languageindex = ii;
                                break;
                            }
                        }
                    }
                    StringBuilder text = new StringBuilder("");
                    // An unknown language gets a placeholder header and a list of 'english;'
                    // lines, ready to be filled in. A known language with no display name still
                    // gets its translations under the placeholder header.
                    if (languageindex == -1 || Minenor.Languages.dicoline.LANGUAGEArray[languageindex] == null)
                    {
                        text.Append("#LANGUAGE;MYLANGUAGE\r\n");
                        text.Append("#LANG;MYLANG\r\n");
                    }
                    else
                    {
                        text.Append("#LANGUAGE;" + Minenor.Languages.dicoline.LANGUAGEArray[languageindex] + "\r\n");
                        text.Append("#LANG;" + Minenor.Languages.dicoline.LANGArray[languageindex] + "\r\n");
                    }
                    if( Minenor.Languages.CStr.Dico != null )
                    {
                        // Each dictionary entry becomes one 'english;translation' CRLF line, using
                        // the translation at the language's index.
                        for (int ii = 0; ii < Minenor.Languages.CStr.Dico.Count; ii++)
                        {
                            text.Append(Minenor.Languages.CStr.Dico[ii].english + ";");
                            if( languageindex != -1 )
                                text.Append(Minenor.Languages.CStr.Dico[ii].translations[languageindex]);
                            text.Append("\r\n");
                        }
                    }
                    System.Text.UTF8Encoding asd = new System.Text.UTF8Encoding();
                    if( text.Length > 1 )
                        bData1 = asd.GetBytes(text.ToString());

                }
                else
                {
                    // should be in a record file !
                    String strfile = MinenorStaticVars.FlashPath + "\\records\\" + sFile;
                    // Emulator mode reads from a relative records folder. A missing file leaves
                    // bData1 null, which ends as 404.
                    if (MinenorStaticVars.mode_emulator)
                        strfile = @"records\" + sFile;
                    if (System.IO.File.Exists(strfile))
                    {
                        System.IO.FileStream fs = new System.IO.FileStream(strfile, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        fs.Position = 0;
                        // The buffer is sized from the stream length, and one Read call fills it.
                        bData1 = new Byte[fs.Length];
                        System.IO.BinaryReader br = new System.IO.BinaryReader(fs);

                        int bytetempsyst = br.Read(bData1, 0, (int)bData1.Length);

                        // Close the file.
                        fs.Close();
                    }
                }
            }
            else if (sFile.EndsWith("wiki.txt"))
            {
                // Wiki text from the site, DC system 1, rectifier 2 of that system and
                // sensor/actuator set 1, each added only when its key exists. An empty result
                // gives 404.
                String wiki = minenorMonitoringGlobals.site.GetWikiDoc();
                if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems.ContainsKey(1))
                {
                    wiki += minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].GetWikiDoc();
                    if (minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].DicoOfRectifiers.ContainsKey(2))
                        wiki += minenorMonitoringGlobals.site.EnergySystem1.dicoDCSystems[1].DicoOfRectifiers[2].GetWikiDoc();
                }
                if (minenorMonitoringGlobals.site.dicoOfSensorsAndActuators.ContainsKey(1))
                    wiki += minenorMonitoringGlobals.site.dicoOfSensorsAndActuators[1].GetWikiDoc();
                System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
                if (wiki != "")
                    bData1 = encoding.GetBytes(wiki);
            }

            // Compression runs after every branch, so any body can be requested zipped.
            // ContentLength is the compressed size, and ContentType is the request's MIME type as
            // given.
            if (bData1 != null)
            {
                if (compress == "zip")
                    bData1 = Minenor.LibZip.Compression.GetCompressedZipOf(bData1);
                Minenor.LibWeb.CompactListener.HttpProcessorWebResponse resp = HttpReq.GetResponse();
                resp.ContentType = HttpReq.MimeType;
                resp.ContentLength = bData1.Length;
                // The request's digest_ok flag is passed through to the send.
                resp.SendToClient(bData1, HttpReq.WorkingSocketManager, HttpReq.digest_ok);
                return;
            }
            else
            {
                // Reached when no branch produced bytes, including unknown names and swallowed
                // read failures.
                Minenor.LibWeb.CompactListener.HttpErrors.Error(ref HttpReq, "File Not Found", HttpStatusCode.NotFound);
                return;
            }
        }
        /// <summary>
        /// Leaves theref untouched when the key is absent. Any present value other than 'false', in
        /// any case, sets true, so 'no' or '0' turn a section on.
        /// </summary>
        void SetTrueFalse( String key, ref System.Collections.Hashtable ahash, ref bool theref )
        {
            if ( ahash[ key ] != null)
            {
                if( ( ahash[ key ].ToString().ToLower() ) == "false")
                    theref = false;
                else
                    theref = true;
            }
        }
        /// <summary>
        /// Handles form and API posts. Each branch writes its reply text into htmlData, which stays
        /// empty for unmatched targets or malformed bodies. One 200 text/html response is sent at
        /// the end.
        /// </summary>
        public void ActivatePOST( Minenor.LibWeb.CompactListener.HttpProcessorWebRequest HttpReq )
        {
            String htmlData = "";
            // Position of the first CRLF in the body. It separates multipart and line-based posts
            // from url-encoded SetValue posts, which have none.
            System.Int32 nLenTemp = HttpReq.TheRequest.DataUTF8.IndexOf( "\r\n" );
            // Template submission: takes the last text part of a multipart body, drops its headers
            // and closing boundary, fills placeholders and echoes the result.
            if ( HttpReq.TheRequest.Url_dir == "custom" )
            {
                String pattern1 = "Content-Type: text/";
                String pattern2 = "\r\n\r\n";
                String pattern3 = "\r\n-";
                if ( nLenTemp != -1 ) // user submit testem file :
                {
                    // Example: in '...Content-Type: text/html\r\n\r\n<p>x</p>\r\n--B--', the part
                    // after the blank line is kept up to the last '\r\n-', leaving '<p>x</p>'.
                    int pos1 = HttpReq.TheRequest.DataUTF8.LastIndexOf( pattern1 );
                    String token1 = HttpReq.TheRequest.DataUTF8.Substring( pos1 );
                    int pos2 = token1.IndexOf( pattern2 );
                    token1 = token1.Substring( pos2 + pattern2.Length );
                    int pos3 = token1.LastIndexOf( pattern3 );
                    String tokenfinal = token1.Substring( 0, pos3 );
                    GetCustom( ref tokenfinal, HttpReq );
                    htmlData = tokenfinal;
                }
            }
            else if (HttpReq.TheRequest.Url_file == "upload.cgi")
            {
                // Only auth id 0 may upload. Any other id, including -1, gets the ACCESS_DENIED
                // text.
                if ( HttpReq.Auth_id == -1 || HttpReq.Auth_id != 0 )
                {
                    htmlData = Minenor.LibElements.SomeEnum.SetValueCodeToString( Minenor.LibElements.SomeEnum.SetValueCode.ACCESS_DENIED );
                }
                else
                {
                    try
                    {
                        String datastr = HttpReq.TheRequest.DataAscii;
                        // The first line of the body is the boundary. begindata is just past the
                        // first blank line, and enddata is the next boundary occurrence after the
                        // first line.
                        String pattern = datastr.Substring( 0, nLenTemp ); //  this is "--------ZZZZZZZZZZZ";
                        nLenTemp += 2;
                        int begindata = datastr.IndexOf( "\r\n\r\n" ) + 4;
                        int enddata = datastr.IndexOf( pattern, nLenTemp );
                        // thehead spans from the second line up to the CRLF before the closing
                        // boundary. The filename search below looks inside it.
                        String thehead = datastr.Substring( nLenTemp, enddata - nLenTemp - 2 );
                        // The 2 subtracted is the CRLF before the boundary.
                        // '--B\r\n...\r\n\r\nHELLO\r\n--B--' gives datalen 5, 'HELLO'.
                        int datalen = enddata - begindata - 2;

                        // extract binary data 
                        byte[] datafile = new byte[ datalen ];
                        // Offsets found in the ASCII text are used directly as byte offsets into
                        // the raw request bytes, which holds when that text has one character per
                        // byte.
                        System.Array.Copy( HttpReq.TheRequest.request_data_bytes, begindata, datafile, 0, datalen );

                        // extract file name 
                        // name="uploadedfile"; filename="fichier.txt"
                        String filename = "";
                        // The filename must be quoted and end its header line, because the search
                        // needs the quote to be followed by CRLF. Otherwise filename stays empty.
                        int pos = thehead.IndexOf( "filename=\"" );
                        if ( pos != -1 )
                        {
                            int pos2 = thehead.IndexOf( "\"\r\n", pos );
                            if ( pos2 != -1 )
                                filename = thehead.Substring( pos + "filename=\"".Length, pos2 - pos - "filename=\"".Length );
                        }
                        // remove the path in filename
                        int pos3 = filename.LastIndexOfAny( new char[] { '\\', '/' } );
                        if ( pos3 != -1 )
                            filename = filename.Substring( pos3 + 1 );

                        // save data file on disk
                        String path = "";
                        if( !MinenorStaticVars.mode_emulator ) 
                        {                                                        
                            path = MinenorStaticVars.FlashPath + @"\user\upload";
                        }                                               
                        else             
                        {                                                     
                            path = @"user\upload";                                       
                        }
                        if( !System.IO.Directory.Exists( path ) )
                            System.IO.Directory.CreateDirectory( path );
                        path = @path + "\\" + filename;
                        // FileMode.Create replaces an existing file of the same name.
                        System.IO.FileStream fs = new System.IO.FileStream( path, System.IO.FileMode.Create );
                        System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter( fs );
                        binaryWriter.Write( datafile );
                        binaryWriter.Close();
                        fs.Close();

                        htmlData = Minenor.LibElements.SomeEnum.SetValueCodeToString( Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_EXECUTED );
                    }
                    // Upload End
                    catch
                    {
                        // Any failure in parsing, copying or writing yields the COMMAND_ERROR
                        // text.
                        htmlData = Minenor.LibElements.SomeEnum.SetValueCodeToString( Minenor.LibElements.SomeEnum.SetValueCode.COMMAND_ERROR );
                    }
                }
            }
            else if (HttpReq.TheRequest.Url_file == "SetValue.cgi")
            {
                // A url-encoded body must be exactly two '&' pairs, path first then value, each
                // with exactly one '='. Anything else leaves htmlData empty.
                if ( nLenTemp == -1 ) // POST SetValue
                {
                    String[] tab1 = HttpReq.TheRequest.DataUTF8.Split('&');
                    if ( tab1.Length == 2 )
                    {
                        String[] tab2 = tab1[ 0 ].Split( '=' );
                        String[] tab3 = tab1[ 1 ].Split( '=' );
                        if (tab2.Length == 2 && tab3.Length == 2 && tab2[0] == "path" && tab3[0] == "value")
                        {
                            // syntaxe correcte : path=/sys/control/fandevregset&amp;value=0.100
                            htmlData = Minenor.LibElements.SomeEnum.SetValueCodeToString(minenorMonitoringGlobals.site.SetValue(tab2[1], tab3[1], HttpReq.Auth_id));
                        }
                    }
                }
                else
                {
                    // used by android client
                    // POST /SetValue.cgi HTTP/1.1
                    //path=/site/energy_system/1/dc_system/1/dc_load_data/2/data/voltage
                    //value=53.00
                    String post = HttpReq.TheRequest.DataUTF8;
                    String pathpart = "";
                    String valuepart = "";
                    // The first line is the path pair, and the rest, minus one trailing CRLF, is
                    // the value pair. 'path=/a\r\nvalue=5\r\n' sets /a to '5'.
                    pathpart = post.Substring(0, nLenTemp);
                    valuepart = post.Substring(nLenTemp + "\r\n".Length);
                    if (valuepart.EndsWith("\r\n"))
                        valuepart = valuepart.Substring(0, valuepart.Length - "\r\n".Length);
                    if (pathpart.StartsWith("path=") && valuepart.StartsWith("value="))
                    {
                        pathpart = pathpart.Substring("path=".Length);
                        valuepart = valuepart.Substring("value=".Length);
                        htmlData = Minenor.LibElements.SomeEnum.SetValueCodeToString(minenorMonitoringGlobals.site.SetValue(pathpart, valuepart, HttpReq.Auth_id));
                    }
                }
            }
            else if (HttpReq.TheRequest.Url_file == "SetValueAndRefresh.cgi")
            {
                // Same two-line format, but the value stops at the next CRLF and the SetValue
                // result is discarded.
                if (nLenTemp != -1)
                {
                    String lesection = HttpReq.TheRequest.DataUTF8;
                    String mydata = lesection.Remove(nLenTemp, lesection.Length - nLenTemp);
                    String myvalue = lesection.Remove(0, nLenTemp + "\r\n".Length);
                    if (myvalue.IndexOf("\r\n") != -1)
                        myvalue = myvalue.Remove(myvalue.IndexOf("\r\n"), myvalue.Length - myvalue.IndexOf("\r\n"));
                    String[] tab1 = mydata.Split('=');
                    String[] tab2 = myvalue.Split('=');
                    // Splitting on '=' must give exactly two parts, so a value containing '=' is
                    // rejected without any reply text.
                    if (tab1.Length == 2 && tab2.Length == 2 && tab1[0] == "path" && tab2[0] == "value")
                    {
                        minenorMonitoringGlobals.site.SetValue(tab1[1], tab2[1], HttpReq.Auth_id);
                        String textreturned = "";
                        if (HttpReq.TheRequest.Headers.Contains("referer"))
                            textreturned = HttpReq.TheRequest.Headers[ "referer" ].ToString();
                        // The reply is a page that refreshes at once to the Referer header, or to
                        // an empty URL when no referer is present.
                        htmlData = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01//EN\" \"http://www.w3.org/TR/html4/strict.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta HTTP-EQUIV=\"REFRESH\" content=\"0; url=" + textreturned + "\"/></head><body></body></html>";
                    }
                }
            }
            else if (HttpReq.TheRequest.Url_file == "ProcessXML.cgi")
            {
                //<site>
                //  <configuration>
                //  <serial_number current="10" backup="3"/>
                try
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // With a null XmlResolver, LoadXml does not resolve external DTDs or entities.
                    doc.XmlResolver = null;
                    doc.LoadXml(HttpReq.TheRequest.DataUTF8);
                    // Selects the document element only if it is named site. Otherwise the reply
                    // is 'invalid node'.
                    System.Xml.XmlNode node = doc.SelectSingleNode("site");
                    if (node != null)
                    {
                        // Applies the whole site subtree with fixed flags and the caller's auth
                        // id. Exceptions from here and from parsing both end as 'invalid xml'.
                        minenorMonitoringGlobals.site.SetFromXMLNode(node, true, true, false, true, false, true, HttpReq.Auth_id, true);
                        htmlData = "success";
                    }
                    else
                    {
                        htmlData = "invalid node";
                    }
                }
                catch (Exception)
                {
                    htmlData = "invalid xml";
                }
            }
            // Every POST gets status 200 with text/html. The outcome is carried in the body:
            // result-code text, 'success', an error word or an empty string.
            Minenor.LibWeb.CompactListener.HttpProcessorWebResponse respp = HttpReq.GetResponse();
            respp.StatusCode = HttpStatusCode.OK;
            respp.StatusDescription = "OK";
            respp.ContentType = "text/html; charset=utf-8";
            respp.ContentLength = htmlData.Length;
            respp.SendToClient(htmlData, HttpReq.WorkingSocketManager, false);
            return;
        }
    }
}
