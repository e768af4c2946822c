/*
 * Two BCM kinds with explicit codes 1 and 2; no member is 0.
 */
namespace Minenor.LibCanOpen
{
	public enum BCM_TYPE { BCM2V = 0x01, BCM12V = 0x02};
}
