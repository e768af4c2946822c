/*
 * An event data type with no members beyond those System.EventArgs provides.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class SnmpagentReadyToSendEventArgs : System.EventArgs {

	}
}
