/*
 * Program entry point: creates MinenorMonitoring and passes it the command-line arguments.
 */
using System;

namespace Minenor
{
	public class MonitoringStarter
	{
		static MinenorMonitoring myMinenor;

		[STAThread]
		static void Main(string[] args) 
		{
			myMinenor = new MinenorMonitoring();
			myMinenor.StartApplication(args);
		}
	}
}
