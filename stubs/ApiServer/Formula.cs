// Stand-in for the web service: equations taken as formulas ("a = b*c", several separated by ';', "b = 2" giving a value),
// answered with the formula assumptions (which variable is calculated, which equation is used, the variables' values,
// how the result is given, an optional term, a diagram), each read back from the request's assumption parameters.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using static ApiServer.Answers;

namespace ApiServer
{
    static class Formula
    {
        const string Name = "[A-Za-z][A-Za-z0-9]*";
        const string Solve = "*FS-", Select = "*FSel-", Variable = "*F.", Option = "*FVO-", Include = "*FVI-";
        static readonly string[] Notations = { "decimal", "scientific" };

        /// <summary>True when every ';'-separated part is "name = expression" and at least one expression has names in it.</summary>
        public static bool Matches(string input)
        {
            List<string[]> equations;
            Dictionary<string, double> given;
            return Parse(input, out equations, out given);
        }

        /// <summary>The answer to a formula input, with the attributes Query gives every answer.</summary>
        public static XElement Query(Ask a, Stopwatch clock)
        {
            List<string[]> equations;
            Dictionary<string, double> given;
            Parse(a.Input, out equations, out given);
            double parse = clock.Elapsed.TotalSeconds;
            int chosen = Math.Clamp(Int(Last(a, Select)) - 1, 0, equations.Count - 1);
            string left = equations[chosen][0], right = equations[chosen][1];
            var names = Names(left + " " + right);
            // The optional term gets a name the formula does not use.
            string term = "k";
            for (int n = 2; names.Contains(term); n++)
                term = "k" + n;
            bool included = Last(a, Include) == "term";
            if (included)
            {
                right += " + " + term;
                names.Add(term);
            }
            string solved = names.Contains(Last(a, Solve)) ? Last(a, Solve) : left;
            string notation = Notations.Contains(Last(a, Option)) ? Last(a, Option) : Notations[0];

            // A value sent back wins over one given in the input; a left side with neither is computed from the right.
            var values = names.ToDictionary(v => v, v => Sent(a, v) ?? (given.ContainsKey(v) ? given[v] : 1));
            double computed;
            if (solved != left && Sent(a, left) == null && !given.ContainsKey(left) && Eval(right, values, out computed))
                values[left] = computed;
            double? x = Root(left, right, solved, values);
            string result = x == null ? solved + " has no real value here"
                : solved + " = " + (notation == "scientific" ? x.Value.ToString("0.#####E+0", CultureInfo.InvariantCulture) : Number(x.Value, 6));

            var assumptions = new List<XElement>();
            assumptions.Add(Choice("FormulaSolve", "Calculate ${desc1}", names.OrderBy(v => v == solved ? 0 : 1)
                .Select(v => new[] { v, v, Solve + v })));
            if (equations.Count > 1)
                assumptions.Add(Choice("FormulaSelect", "Using formula " + (chosen + 1) + " of " + equations.Count + ". Use ${desc1}",
                    equations.Select((e, i) => new[] { "Formula" + (i + 1), e[0] + " = " + e[1], Select + (i + 1) }).OrderBy(v => v[2] == Select + (chosen + 1) ? 0 : 1)));
            foreach (string v in names.Where(v => v != solved))
                assumptions.Add(new XElement("assumption", A("type", "FormulaVariable"), A("desc", v), A("current", 1),
                    Value(v, v, Variable + v + "-_" + Number(values[v], 10))));
            assumptions.Add(Choice("FormulaVariableOption", "Result in " + notation + " notation. Show it in ${desc1}",
                Notations.OrderBy(n => n == notation ? 0 : 1).Select(n => new[] { n, n + " notation", Option + n })));
            var include = new[] { new[] { "Without", "left out", Include + "none" }, new[] { "With", "added", Include + "term" } };
            assumptions.Add(Choice("FormulaVariableInclude", "Optional term + " + term + ". ${desc1}", included ? new[] { include[1], include[0] } : include));
            int w = (int)Math.Round((8 * (left.Length + right.Length) + 60) * a.Mag), h = (int)Math.Round(60 * a.Mag);
            assumptions.Add(new XElement("assumption", A("type", "Diagram"), A("image", a.Base + "/v2/image?w=" + w + "&h=" + h),
                A("width", w), A("height", h)));

            var pods = Filter(a, new List<XElement>
            {
                Pod(a, "Input", "Input interpretation", 100, left + " = " + right),
                Pod(a, "Result", "Result", 200, result)
            });
            return new XElement("queryresult", A("success", true), A("error", false), A("numpods", pods.Count),
                A("datatypes", "Formula"), A("timedout", ""), A("timedoutpods", ""),
                A("timing", clock.Elapsed.TotalSeconds), A("parsetiming", parse), A("parsetimedout", false),
                A("recalculate", ""), A("id", Id(a)), A("version", "2.6"), A("input", a.Input), A("related", ""),
                pods, new XElement("assumptions", assumptions));
        }

        static bool Parse(string input, out List<string[]> equations, out Dictionary<string, double> given)
        {
            equations = new List<string[]>();
            given = new Dictionary<string, double>();
            foreach (string part in input.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                Match m = Regex.Match(part, "^(" + Name + @")\s*=\s*([A-Za-z0-9+\-*/^(). ]+)$");
                double value;
                if (!m.Success || !Eval(m.Groups[2].Value.Trim(), Names(m.Groups[2].Value).ToDictionary(v => v, v => 1.2345), out value))
                    return false;
                if (Names(m.Groups[2].Value).Count == 0)
                    given[m.Groups[1].Value] = value;
                else
                    equations.Add(new[] { m.Groups[1].Value, m.Groups[2].Value.Trim() });
            }
            return equations.Count > 0;
        }

        static List<string> Names(string text)
        {
            return Regex.Matches(text, Name).Select(m => m.Value).Distinct().ToList();
        }

        /// <summary>The expression with each name replaced by its value, evaluated.</summary>
        static bool Eval(string expression, Dictionary<string, double> values, out double result)
        {
            return Calc.TryEvaluate(Regex.Replace(expression, Name,
                m => "(" + values[m.Value].ToString("R", CultureInfo.InvariantCulture).Replace("E", "*10^") + ")"), out result);
        }

        /// <summary>The value of the solved name that makes both sides equal: the right side itself when it is the left
        /// name, else a sign change searched on a logarithmic grid (positive values first) and narrowed by bisection.</summary>
        static double? Root(string left, string right, string solved, Dictionary<string, double> values)
        {
            var v = new Dictionary<string, double>(values);
            double r;
            if (solved == left && !Names(right).Contains(left))
                return Eval(right, v, out r) ? r : (double?)null;
            Func<double, double> g = x => { v[solved] = x; return Eval(right, v, out r) ? v[left] - r : double.NaN; };
            var grid = new[] { 0.0 }.Concat(Enumerable.Range(-80, 201).Select(k => Math.Pow(10, k / 8.0))).ToList();
            foreach (int sign in new[] { 1, -1 })
                for (int i = 0; i + 1 < grid.Count; i++)
                {
                    double lo = sign * grid[i], hi = sign * grid[i + 1], glo = g(lo), ghi = g(hi);
                    if (glo == 0)
                        return lo;
                    if (double.IsNaN(glo) || double.IsNaN(ghi) || Math.Sign(glo) == Math.Sign(ghi))
                        continue;
                    for (int n = 0; n < 200; n++)
                    {
                        double mid = (lo + hi) / 2, gmid = g(mid);
                        if (Math.Sign(gmid) == Math.Sign(glo)) { lo = mid; glo = gmid; } else hi = mid;
                    }
                    // A pole changes sign too, but both sides stay far apart there.
                    if (Math.Abs(g(lo)) <= 1e-9 * (1 + Math.Abs(v[left])))
                        return lo;
                }
            return null;
        }

        static string Last(Ask a, string prefix)
        {
            string s = a.Assumptions.LastOrDefault(t => t.StartsWith(prefix));
            return s == null ? null : s.Substring(prefix.Length);
        }

        /// <summary>The value of a name sent back as "*F.name-_number", if any.</summary>
        static double? Sent(Ask a, string name)
        {
            double value;
            return double.TryParse(Last(a, Variable + name + "-_"), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : (double?)null;
        }

        static int Int(string s)
        {
            int i;
            return int.TryParse(s, out i) ? i : 0;
        }

        /// <summary>An assumption whose values (name, desc, input) come with the current one first.</summary>
        static XElement Choice(string type, string template, IEnumerable<string[]> values)
        {
            return new XElement("assumption", A("type", type), A("template", template), A("current", 1),
                values.Select(v => Value(v[0], v[1], v[2])));
        }

        static XElement Value(string name, string desc, string input)
        {
            return new XElement("value", A("name", name), A("desc", desc), A("input", WebUtility.UrlEncode(input)));
        }
    }
}
