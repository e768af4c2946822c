using System;

namespace Minenor.ExpressionEvaluation
{
    // the arguments of AdditionalFunctionEventHandler; ExpressionEval raises no such event (no function is known)
    public class AdditionalFunctionEventArgs : EventArgs
    {
    }
}
