/*
 * Leap indicator codes 0 to 3, a range that fits in two bits.
 */
namespace Minenor.LibTime
{
	public enum _LeapIndicator { NoWarning = 0, LastMinute61 = 1, LastMinute59 = 2, Alarm = 3, }
}
