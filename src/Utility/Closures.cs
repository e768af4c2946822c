/*
 * Delegate shapes returning a result for zero to two arguments, or nothing for zero or one
 * argument.
 */
using System;

namespace Minenor.LibModbus.Utility
{
    public delegate T Func<T>();
    public delegate T Func<A0, T>(A0 arg0);
    public delegate T Func<A0, A1, T>(A0 arg0, A1 arg1);

    public delegate void Action();
    public delegate void Action<A0>(A0 arg0);
}
