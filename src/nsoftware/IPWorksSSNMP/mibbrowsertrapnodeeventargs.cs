/*
 * Carries the details of one trap node as event data through eight getter-only public properties,
 * each returning an internal field with the same name and a leading underscore. Only code in the
 * same assembly can assign those fields, so a handler can read the values but cannot change them.
 */
using System;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using System.Timers;
using nsoftware;
using nsoftware.core;
using nsoftware.IPWorksSSNMP;

namespace nsoftware.IPWorksSSNMP {
	public class MibbrowserTrapNodeEventArgs : System.EventArgs {
		public string TrapName {
			get {
				string retval = _TrapName;
				return retval; 
			}
		}
		/// <summary>
		/// Each string stays null, and SpecificTrap stays 0, for any field the assembly leaves
		/// unassigned, so handlers must allow for null values.
		/// </summary>
		internal string _TrapName  = null;
		public int SpecificTrap {
			get {
				int retval = _SpecificTrap;
				return retval; 
			}
		}
		internal int _SpecificTrap  = 0;
		public string TrapEnterprise {
			get {
				string retval = _TrapEnterprise;
				return retval; 
			}
		}
		internal string _TrapEnterprise  = null;
		public string TrapVariables {
			get {
				string retval = _TrapVariables;
				return retval; 
			}
		}
		internal string _TrapVariables  = null;
		public string TrapDescription {
			get {
				string retval = _TrapDescription;
				return retval; 
			}
		}
		internal string _TrapDescription  = null;
		public string TrapReferences {
			get {
				string retval = _TrapReferences;
				return retval; 
			}
		}
		internal string _TrapReferences  = null;
		public string TrapModuleName {
			get {
				string retval = _TrapModuleName;
				return retval; 
			}
		}
		internal string _TrapModuleName  = null;
		public string TrapFileName {
			get {
				string retval = _TrapFileName;
				return retval; 
			}
		}
		internal string _TrapFileName  = null;

	}
}
