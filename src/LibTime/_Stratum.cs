/*
 * Stratum categories 0 to 3, with Reserved the highest.
 */
namespace Minenor.LibTime
{
	public enum _Stratum { Unspecified = 0, PrimaryReference = 1, SecondaryReference = 2, Reserved = 3 }
}
