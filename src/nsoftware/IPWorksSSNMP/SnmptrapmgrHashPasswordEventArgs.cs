/*
 * Hands a password and an integer algorithm code to a handler, which may fill in Hash; otherwise
 * Hash stays null.
 */
using System;

namespace nsoftware.IPWorksSSNMP {
    public class SnmptrapmgrHashPasswordEventArgs : EventArgs {
        public string Password { get { return _Password; } }
	public int AuthAlgorithm { get { return _AuthAlgorithm; } }
	public string Hash { get { return _Hash; } set { _Hash = value; } }

	internal string _Password = null;
	internal int _AuthAlgorithm = 0;
	internal string _Hash = null;
    }
}
