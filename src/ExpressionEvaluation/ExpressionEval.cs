using System;
using System.Collections;
using System.Collections.Generic;

namespace Minenor.ExpressionEvaluation
{
    /// <summary>
    /// Evaluates the PLC expressions of the elements, e.g. "(@(dc1data3) &lt; 47.5) &amp;&amp; @(alarm12)".
    /// Operands: numbers, True/False, "strings", variables @(name) read from _variables, function calls name(a, b)
    /// (answered by the AdditionalFunction event). Operators, lowest priority first: ||, &amp;&amp;,
    /// == != &lt; &lt;= &gt; &gt;=, + -, * /, unary - and !, parentheses.
    /// Numbers are computed as double; a variable given as the text "True"/"False" or a number text is read as such.
    /// </summary>
    public class ExpressionEval : IExpression
    {
        private MinenorMonitoringGlobals minenorMonitoringGlobals;
        private string _expression = "";
        public Hashtable _variables = new Hashtable();

        public event AdditionalFunctionEventHandler AdditionalFunction;

        // parsing state
        private string text;
        private int pos;

        public ExpressionEval()
        {
        }

        public ExpressionEval(MinenorMonitoringGlobals _minenorMonitoringGlobals)
        {
            minenorMonitoringGlobals = _minenorMonitoringGlobals;
        }

        public ExpressionEval(string expression, MinenorMonitoringGlobals _minenorMonitoringGlobals)
            : this(_minenorMonitoringGlobals)
        {
            Expression = expression;
        }

        public string Expression
        {
            get { return _expression; }
            set { _expression = (value == null) ? "" : value; }
        }

        public void SetVariable(string name, object value)
        {
            _variables[name] = value;
        }

        public object Evaluate()
        {
            lock (this)
            {
                text = _expression;
                pos = 0;
                object result = ParseOr();
                SkipSpaces();
                if (pos < text.Length)
                    throw new FormatException("Unexpected '" + text.Substring(pos) + "' in expression: " + text);
                return result;
            }
        }

        public bool EvaluateBool()
        {
            return ToBool(Evaluate());
        }

        #region parser
        private object ParseOr()
        {
            object left = ParseAnd();
            while (Accept("||"))
            {
                object right = ParseAnd();
                left = ToBool(left) || ToBool(right);
            }
            return left;
        }

        private object ParseAnd()
        {
            object left = ParseComparison();
            while (Accept("&&"))
            {
                object right = ParseComparison();
                left = ToBool(left) && ToBool(right);
            }
            return left;
        }

        private object ParseComparison()
        {
            object left = ParseAdditive();
            string[] operators = { "==", "!=", "<=", ">=", "<", ">" };
            foreach (string op in operators)
            {
                if (Accept(op))
                {
                    object right = ParseAdditive();
                    if (op == "==") return AreEqual(left, right);
                    if (op == "!=") return !AreEqual(left, right);
                    int cmp = ToDouble(left).CompareTo(ToDouble(right));
                    if (op == "<=") return cmp <= 0;
                    if (op == ">=") return cmp >= 0;
                    if (op == "<") return cmp < 0;
                    return cmp > 0;
                }
            }
            return left;
        }

        private object ParseAdditive()
        {
            object left = ParseMultiplicative();
            while (true)
            {
                if (Accept("+"))
                {
                    object right = ParseMultiplicative();
                    if (left is string || right is string)
                        left = ToText(left) + ToText(right);
                    else
                        left = ToDouble(left) + ToDouble(right);
                }
                else if (Accept("-"))
                    left = ToDouble(left) - ToDouble(ParseMultiplicative());
                else
                    return left;
            }
        }

        private object ParseMultiplicative()
        {
            object left = ParseUnary();
            while (true)
            {
                if (Accept("*"))
                    left = ToDouble(left) * ToDouble(ParseUnary());
                else if (Accept("/"))
                    left = ToDouble(left) / ToDouble(ParseUnary());
                else
                    return left;
            }
        }

        private object ParseUnary()
        {
            if (Accept("-"))
                return -ToDouble(ParseUnary());
            if (Accept("!"))
                return !ToBool(ParseUnary());
            return ParsePrimary();
        }

        private object ParsePrimary()
        {
            SkipSpaces();
            if (pos >= text.Length)
                throw new FormatException("Unexpected end of expression: " + text);
            char c = text[pos];
            if (Accept("("))
            {
                object inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (Accept("@("))
            {
                int end = text.IndexOf(')', pos);
                if (end == -1)
                    throw new FormatException("Missing ')' after variable in expression: " + text);
                string name = text.Substring(pos, end - pos);
                pos = end + 1;
                if (!_variables.ContainsKey(name))
                    throw new ArgumentException("Unknown variable @(" + name + ") in expression: " + text);
                return ReadValue(_variables[name]);
            }
            if (c == '"')
            {
                int end = text.IndexOf('"', pos + 1);
                if (end == -1)
                    throw new FormatException("Missing '\"' in expression: " + text);
                string s = text.Substring(pos + 1, end - pos - 1);
                pos = end + 1;
                return s;
            }
            if (char.IsDigit(c) || c == '.')
            {
                int start = pos;
                while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                    pos++;
                return double.Parse(text.Substring(start, pos - start), MinenorStaticVars.theNumberFormat);
            }
            if (char.IsLetter(c) || c == '_')
            {
                int start = pos;
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
                    pos++;
                string word = text.Substring(start, pos - start);
                if (Accept("("))
                    return CallFunction(word);
                bool b;
                if (bool.TryParse(word, out b))
                    return b;
                throw new FormatException("Unknown word '" + word + "' in expression: " + text);
            }
            throw new FormatException("Unexpected '" + c + "' in expression: " + text);
        }

        private object CallFunction(string name)
        {
            List<object> parameters = new List<object>();
            if (!Accept(")"))
            {
                do
                {
                    parameters.Add(ParseOr());
                } while (Accept(","));
                Expect(")");
            }
            AdditionalFunctionEventArgs args = new AdditionalFunctionEventArgs(name, parameters.ToArray());
            if (AdditionalFunction != null)
                AdditionalFunction(this, args);
            if (args.ReturnValue == null)
                throw new ArgumentException("Unknown function " + name + "() in expression: " + text);
            return ReadValue(args.ReturnValue);
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        private bool Accept(string token)
        {
            SkipSpaces();
            if (string.CompareOrdinal(text, pos, token, 0, token.Length) == 0)
            {
                pos += token.Length;
                return true;
            }
            return false;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
                throw new FormatException("Missing '" + token + "' in expression: " + text);
        }
        #endregion

        #region values
        // variables come as numbers of any type, bool, or text ("True"/"False", severity names...)
        private static object ReadValue(object value)
        {
            if (value is bool || value is string && !IsNumberOrBoolText((string)value))
                return value;
            if (value is string)
            {
                bool b;
                if (bool.TryParse((string)value, out b))
                    return b;
            }
            return ToDouble(value);
        }

        private static bool IsNumberOrBoolText(string s)
        {
            bool b;
            double d;
            return bool.TryParse(s, out b) || double.TryParse(s, System.Globalization.NumberStyles.Float, MinenorStaticVars.theNumberFormat, out d);
        }

        private static double ToDouble(object value)
        {
            if (value is string)
                return double.Parse((string)value, MinenorStaticVars.theNumberFormat);
            return Convert.ToDouble(value, MinenorStaticVars.theNumberFormat);
        }

        private static bool ToBool(object value)
        {
            if (value is bool)
                return (bool)value;
            if (value is string)
                return bool.Parse((string)value);
            return ToDouble(value) != 0;
        }

        private static string ToText(object value)
        {
            return Convert.ToString(value, MinenorStaticVars.theNumberFormat);
        }

        private static bool AreEqual(object left, object right)
        {
            if (left is bool || right is bool)
                return ToBool(left) == ToBool(right);
            if (left is string || right is string)
                return ToText(left) == ToText(right);
            return ToDouble(left) == ToDouble(right);
        }
        #endregion
    }
}
