using System;

namespace Minenor
{
	// start of the emulator: the monitoring program with emulated CAN nodes (arguments: [web_port] [snmp_port] [system number|LIST])
	public class EmulatorStarter
	{
		[STAThread]
		static void Main(string[] args)
		{
			MinenorStaticVars.mode_emulator = true;
			new MinenorMonitoring().StartApplication(args);
		}
	}
}
