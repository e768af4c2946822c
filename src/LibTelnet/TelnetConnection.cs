using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Minenor.LibEquipment;

namespace Minenor.LibTelnet
{
    // one Telnet client: chooses an equipment of the site tree and prints its tables (Equipment.OutputTable*) on Writer
    public class TelnetConnection
    {
        public TextWriter Writer;

        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        private TcpClient client;
        private NetworkStream stream;
        private Equipment selected;

        const string Commands = "list, select <path>, description, alarm, data, config, event, quit";

        public TelnetConnection(MinenorMonitoringGlobals _minenorMonitoringGlobals, TcpClient _client)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
            client = _client;
            stream = client.GetStream();
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.NewLine = "\r\n";
            writer.AutoFlush = true;
            Writer = writer;
        }

        public void Run()
        {
            try
            {
                selected = minenorMonitoringGlobals.site;
                Writer.WriteLine("Comp@s Telnet console. Commands: " + Commands);
                Writer.Write("> ");
                string line;
                while ((line = ReadLine()) != null)
                {
                    if (!Execute(line.Trim()))
                        break;
                    Writer.Write("> ");
                }
            }
            catch (Exception e)
            {
                minenorMonitoringGlobals.debug.AddToList_Exceptions(e);
            }
            finally
            {
                client.Close();
            }
        }

        // false when the client leaves
        bool Execute(string line)
        {
            string command = line, argument = "";
            int space = line.IndexOf(' ');
            if (space > 0)
            {
                command = line.Substring(0, space);
                argument = line.Substring(space + 1).Trim();
            }
            try
            {
                switch (command.ToLower())
                {
                    case "": break;
                    case "quit": return false;
                    case "list": ListEquipment(minenorMonitoringGlobals.site); break;
                    case "select":
                        Equipment equ = minenorMonitoringGlobals.site.GetEquipment(argument);
                        if (equ == null)
                            Writer.WriteLine("Unknown equipment: " + argument);
                        else
                        {
                            selected = equ;
                            Writer.WriteLine("Selected: " + equ.GetAbolutePath());
                        }
                        break;
                    case "description": selected.OutputTableDescription(this); break;
                    case "alarm": selected.OutputTableAlarm(this); break;
                    case "data": selected.OutputTableData(this); break;
                    case "config": selected.OutputTableConfiguration(this); break;
                    case "event": selected.OutputTableEvent(this); break;
                    default: Writer.WriteLine("Unknown command: " + command + ". Commands: " + Commands); break;
                }
            }
            catch (Exception e)
            {
                Writer.WriteLine("Error: " + e.Message);
            }
            return true;
        }

        void ListEquipment(Equipment equ)
        {
            Writer.WriteLine(equ.GetAbolutePath());
            foreach (Equipment sub in equ.ListOfSubEquipment)
                ListEquipment(sub);
        }

        // a line typed by the client, without the Telnet commands (IAC ...); null at the end of the connection
        string ReadLine()
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == 255)   // IAC
                {
                    int cmd = stream.ReadByte();
                    if (cmd >= 251 && cmd <= 254)   // WILL, WONT, DO, DONT + option
                        stream.ReadByte();
                    else if (cmd == 250)            // SB ... IAC SE
                        while ((b = stream.ReadByte()) != -1 && !(b == 255 && stream.ReadByte() == 240)) { }
                    else if (cmd == 255)
                        line.Append((char)255);
                    continue;
                }
                if (b == '\n')
                    return line.ToString();
                if (b == 8 || b == 127)
                {
                    if (line.Length > 0) line.Length--;
                }
                else if (b >= 32)
                    line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }
    }
}
