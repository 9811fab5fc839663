// Stand-in for the web service: the small arithmetic evaluator behind its result pods (+ - * / ^, parentheses, decimals).
using System;
using System.Globalization;
using System.Text;

namespace ApiServer
{
    public static class Calc
    {
        const string Ops = "+-*/^";

        /// <summary>True when the text holds only numbers, operators, parentheses and spaces.</summary>
        public static bool LooksArithmetic(string s)
        {
            foreach (char c in s)
                if (!char.IsDigit(c) && Ops.IndexOf(c) < 0 && "(). ".IndexOf(c) < 0)
                    return false;
            return s.Trim().Length > 0;
        }

        public static bool TryEvaluate(string s, out double value)
        {
            int p = 0;
            value = 0;
            s = s.Replace(" ", "");
            try
            {
                value = Sum(s, ref p);
                return p == s.Length && double.IsFinite(value);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>Drops operators without an operand and unmatched parentheses, closes open ones; null when that does not help.</summary>
        public static string Repair(string s)
        {
            var sb = new StringBuilder();
            int depth = 0;
            char last = '(';
            foreach (char c in s.Replace(" ", ""))
            {
                if ("*/^)".IndexOf(c) >= 0 && (Ops + "(").IndexOf(last) >= 0)
                    continue;
                if (c == ')' && depth == 0)
                    continue;
                depth += c == '(' ? 1 : c == ')' ? -1 : 0;
                sb.Append(c);
                last = c;
            }
            while (sb.Length > 0 && (Ops + "(").IndexOf(sb[sb.Length - 1]) >= 0)
            {
                depth -= sb[sb.Length - 1] == '(' ? 1 : 0;
                sb.Length--;
            }
            sb.Append(')', Math.Max(depth, 0));
            string fixedText = sb.ToString();
            double v;
            return fixedText.Length > 0 && fixedText != s.Replace(" ", "") && TryEvaluate(fixedText, out v) ? fixedText : null;
        }

        static double Sum(string s, ref int p)
        {
            double v = Product(s, ref p);
            while (p < s.Length && (s[p] == '+' || s[p] == '-'))
                v = s[p++] == '+' ? v + Product(s, ref p) : v - Product(s, ref p);
            return v;
        }

        static double Product(string s, ref int p)
        {
            double v = Unary(s, ref p);
            while (p < s.Length && (s[p] == '*' || s[p] == '/'))
                v = s[p++] == '*' ? v * Unary(s, ref p) : v / Divisor(Unary(s, ref p));
            return v;
        }

        /// <summary>Division by zero is an error of the evaluator, not a value.</summary>
        static double Divisor(double d)
        {
            return d == 0 ? throw new DivideByZeroException() : d;
        }

        static double Unary(string s, ref int p)
        {
            if (p < s.Length && (s[p] == '-' || s[p] == '+'))
                return s[p++] == '-' ? -Unary(s, ref p) : Unary(s, ref p);
            double b = Atom(s, ref p);
            if (p < s.Length && s[p] == '^')
            {
                p++;
                return Math.Pow(b, Unary(s, ref p));
            }
            return b;
        }

        static double Atom(string s, ref int p)
        {
            if (p < s.Length && s[p] == '(')
            {
                p++;
                double v = Sum(s, ref p);
                if (p >= s.Length || s[p++] != ')')
                    throw new FormatException();
                return v;
            }
            int start = p;
            while (p < s.Length && (char.IsDigit(s[p]) || s[p] == '.'))
                p++;
            return double.Parse(s.Substring(start, p - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }
    }
}
