/*
 * Association modes numbered 0 to 5, with Unknown last.
 */
namespace Minenor.LibTime
{
	public enum _Mode { SymmetricActive = 0, SymmetricPassive = 1, Client = 2, Server = 3, Broadcast = 4, Unknown = 5 }
}
