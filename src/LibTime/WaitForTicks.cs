/*
 * Measures a timeout from Environment.TickCount taken at construction. TimeIsUp turns true once
 * the elapsed milliseconds reach the limit.
 */
using System;

namespace Minenor.LibTime
{
	public class WaitForTicks
	{
		private readonly int startTicks;
		private readonly UInt32 maxTicks;

		public int StartTicks
		{
			get
			{
				return(startTicks);
			}
		}

		public WaitForTicks(TimeSpan time)
		{
			double ms = time.TotalMilliseconds;
			if (ms > Int32.MaxValue)
				throw new ArgumentOutOfRangeException(
					"time", "Cannot wait for more than Int32.MaxValue milliseconds");
			maxTicks = (UInt32)ms;
			startTicks = Environment.TickCount;
		}

		// time already up
		public WaitForTicks() : this(TimeSpan.Zero)
		{
		}

		public Boolean TimeIsUp
		{
			get
			{
				// The unsigned subtraction survives TickCount wrapping: a start of int.MaxValue-10
				// and a current value of int.MinValue+5 give 16.
				UInt32 elapsedTicks = (UInt32)(Environment.TickCount - startTicks);
				return(elapsedTicks >= maxTicks);
			}
		}
	}
}
