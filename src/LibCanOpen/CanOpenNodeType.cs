/*
 * Byte-backed node categories counting up from unknown = 0, so T2S is 8.
 */
namespace Minenor.LibCanOpen
{
	public enum CanOpenNodeType: byte { unknown = 0, Rectifiers, RectifiersAlpha, MCU, Extensions, LVDs, CDM, Central, T2S, };
}
