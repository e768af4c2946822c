using System;

namespace Minenor.ExpressionEvaluation
{
    // a function the expression calls that ExpressionEval does not know: the handler sets ReturnValue
    public class AdditionalFunctionEventArgs : EventArgs
    {
        public string Name;
        public object[] Parameters;
        public object ReturnValue = null;

        public AdditionalFunctionEventArgs(string name, object[] parameters)
        {
            Name = name;
            Parameters = parameters;
        }
    }
}
