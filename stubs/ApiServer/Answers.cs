// Stand-in for the web service: builds each XML answer from the request (names as the app's model classes read them).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.AspNetCore.Http;

namespace ApiServer
{
    /// <summary>The parameters of a request, decoded.</summary>
    public sealed class Ask
    {
        public readonly string Input, Units, Country, LatLong, Base, Raw;
        public readonly List<string> Assumptions, States, Include;
        public readonly bool Banners, Async, Quick;
        public readonly double Mag;

        public Ask(HttpRequest r)
        {
            IQueryCollection q = r.Query;
            string id = q["id"];
            Input = ((string)q["input"] ?? "").Trim();
            // A generalization query names its topic in the id instead of the input.
            if (Input.Length == 0 && id != null && Regex.IsMatch(id, "^G([0-9A-F]{2})+$"))
                Input = Encoding.UTF8.GetString(Convert.FromHexString(id.Substring(1)));
            Assumptions = q["assumption"].ToList();
            States = q["podstate"].SelectMany(s => s.Split(',')).ToList();
            Include = q["includepodid"].Where(s => !string.IsNullOrEmpty(s)).ToList();
            Banners = q["banners"] == "true";
            Async = q.ContainsKey("async");
            double scan, mag;
            Quick = double.TryParse(q["scantimeout"], NumberStyles.Float, CultureInfo.InvariantCulture, out scan) && scan < 1;
            Mag = double.TryParse(q["mag"], NumberStyles.Float, CultureInfo.InvariantCulture, out mag) && mag > 0 ? mag : 1;
            Units = q["units"];
            Country = q["countrycode"];
            LatLong = q["latlong"];
            Base = r.Scheme + "://" + r.Host;
            Raw = string.Join("&", (r.QueryString.Value ?? "").TrimStart('?').Split('&').Where(t => t.Length > 0 && !t.StartsWith("sig=")));
        }
    }

    /// <summary>What the service makes of the input.</summary>
    sealed class Reading
    {
        public bool Arithmetic, Understood = true;
        public double Value;
        public string Text, Word, Kind, Place, Suggestion, FutureTopic, Topic;
        public List<XElement> Warnings = new List<XElement>();
    }

    public static class Answers
    {
        static readonly string[][] Kinds = { new[] { "Word", "a word" }, new[] { "GivenName", "a given name" }, new[] { "City", "a city" } };
        static readonly string[] WeatherStates = { "Now", "Tomorrow", "Next week" };

        public static XElement Query(Ask a, string error)
        {
            var clock = Stopwatch.StartNew();
            if (error != null)
                return Error(1, error);
            if (a.Input.Length == 0)
                return Error(2, "No input given");
            if (Formula.Matches(a.Input))
                return Formula.Query(a, clock);
            Reading r = Read(a);
            double parse = clock.Elapsed.TotalSeconds;
            var pods = new List<XElement>();
            if (r.Understood)
            {
                pods.Add(Pod(a, "Input", r.Arithmetic ? "Input" : "Input interpretation", 100, r.Arithmetic ? a.Input : Interpretation(r)));
                if (r.Arithmetic)
                    pods.Add(ResultPod(a, r));
                pods.Add(a.Async ? AsyncStub(a) : PropertiesPod(a, r));
                if (!a.Quick)
                    pods.Add(ExtraPod(a, r));
            }
            pods = Filter(a, pods);
            bool recalc = r.Understood && a.Quick && Filter(a, new List<XElement> { ExtraPod(a, r) }).Count > 0;
            return new XElement("queryresult", A("success", r.Understood), A("error", false), A("numpods", pods.Count),
                A("datatypes", r.Arithmetic ? "Math" : r.Place != null ? "Weather" : "Word"), A("timedout", recalc ? "Simple" : ""), A("timedoutpods", ""),
                A("timing", clock.Elapsed.TotalSeconds), A("parsetiming", parse), A("parsetimedout", false),
                A("recalculate", recalc ? a.Base + "/v2/recalculate?" + a.Raw : ""),
                A("id", Id(a)), A("version", "2.6"), A("input", a.Input),
                A("related", r.Understood ? a.Base + "/v2/related?" + a.Raw : ""),
                pods,
                r.Word == null ? null : new XElement("assumptions", Clash(r)),
                r.Warnings.Count == 0 ? null : new XElement("warnings", r.Warnings),
                r.Topic == null ? null : new XElement("generalization", A("topic", r.Topic), A("desc", "General results for:"),
                    A("url", a.Base + "/v2/query?id=G" + Convert.ToHexString(Encoding.UTF8.GetBytes(r.Topic)) + "&s=1")),
                r.Suggestion == null ? null : new XElement("didyoumeans",
                    new XElement("didyoumean", A("score", 0.8), A("level", "medium"), r.Suggestion)),
                r.FutureTopic == null ? null : new XElement("futuretopic", A("topic", r.FutureTopic),
                    A("msg", "Development of this topic is under investigation...")),
                r.Place != null && a.Banners ? new XElement("banners", WeatherBanner(a, r)) : null);
        }

        /// <summary>The pods held back by a short scan timeout.</summary>
        public static XElement Recalculate(Ask a)
        {
            Reading r = Read(a);
            var pods = Filter(a, r.Understood ? new List<XElement> { ExtraPod(a, r) } : new List<XElement>());
            return new XElement("queryresult", A("success", r.Understood), A("error", false), A("numpods", pods.Count),
                A("recalculate", ""), A("version", "2.6"), pods);
        }

        public static XElement AsyncPod(Ask a)
        {
            return PropertiesPod(a, Read(a));
        }

        public static XElement Related(Ask a)
        {
            Reading r = Read(a);
            string v = Number(r.Value, 6);
            string[] items = r.Arithmetic
                ? new[] { v + " in binary", v + " squared", a.Input + " handwritten style", "mathworld:" + a.Input }
                : new[] { r.Word + " etymology", "words that rhyme with " + r.Word, r.Text + " in Spanish", "mathworld:" + r.Word };
            return new XElement("relatedqueries", items.Select(i => new XElement("relatedquery", A("input", i))));
        }

        internal static string Id(Ask a)
        {
            return "Q" + (a.Input.Aggregate(17, (h, c) => h * 31 + c) & 0xffffff).ToString("X");
        }

        static XElement Error(int code, string message)
        {
            return new XElement("queryresult", A("success", false), A("error", true), A("numpods", 0), A("version", "2.6"),
                new XElement("error", new XElement("code", code), new XElement("msg", message)));
        }

        static Reading Read(Ask a)
        {
            var r = new Reading { Text = a.Input };
            if (Calc.LooksArithmetic(a.Input))
            {
                r.Arithmetic = true;
                r.Understood = Calc.TryEvaluate(a.Input, out r.Value);
                r.Suggestion = r.Understood ? null : Calc.Repair(a.Input);
                return r;
            }
            var words = new List<string>();
            var unknown = new List<string>();
            foreach (string token in a.Input.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string t = token.Trim('?', '!', '.', ',');
                string spelled = Regex.Replace(t, @"(\p{L})\1{2,}", "$1$1");
                if (spelled != t)
                    r.Warnings.Add(new XElement("spellcheck", A("word", t), A("suggestion", spelled),
                        A("text", "Interpreting \"" + t + "\" as \"" + spelled + "\"")));
                // Letters mixed with digits, or three or more consonants alone, are not understood.
                if (Regex.IsMatch(spelled, @"\d") && Regex.IsMatch(spelled, @"\p{L}") || Regex.IsMatch(spelled, "^[b-df-hj-np-tv-xzB-DF-HJ-NP-TV-XZ]{3,}$"))
                    unknown.Add(spelled);
                else if (spelled.Length > 0)
                    words.Add(spelled);
            }
            if (words.Count == 0)
            {
                r.Understood = false;
                return r;
            }
            r.Text = string.Join(" ", words);
            if (unknown.Count > 0)
                r.Warnings.Add(new XElement("reinterpret", A("text", "Using closest interpretation:"), A("new", r.Text),
                    new XElement("alternative", A("score", 0.5), A("level", "medium"), r.Text)));
            if (words.Count > 1 && words[0].Equals("future", StringComparison.OrdinalIgnoreCase))
            {
                r.Understood = false;
                r.FutureTopic = string.Join(" ", words.Skip(1));
                return r;
            }
            r.Word = words[0];
            string chosen = a.Assumptions.LastOrDefault(s => s.StartsWith("*C." + r.Word + "-_*"));
            r.Kind = Kinds.Select(k => k[0]).FirstOrDefault(k => chosen == "*C." + r.Word + "-_*" + k + "-") ?? Kinds[0][0];
            int w = words.FindIndex(s => s.Equals("weather", StringComparison.OrdinalIgnoreCase));
            if (w >= 0)
            {
                var after = words.Skip(w + 1).SkipWhile(s => s == "in" || s == "for" || s == "at").ToList();
                r.Place = after.Count > 0 ? string.Join(" ", after) : w > 0 ? string.Join(" ", words.Take(w))
                    : string.IsNullOrEmpty(a.LatLong) ? "your location" : "lat/long " + a.LatLong;
            }
            if (words.Count > 1)
                r.Topic = words[words.Count - 1];
            return r;
        }

        static string KindDesc(string kind)
        {
            return Kinds.First(k => k[0] == kind)[1];
        }

        static string Interpretation(Reading r)
        {
            string desc = KindDesc(r.Kind);
            return r.Word + " (" + desc.Substring(desc.IndexOf(' ') + 1) + ")" + r.Text.Substring(r.Word.Length);
        }

        /// <summary>A clash on the first word: the chosen meaning first, the others as alternatives.</summary>
        static XElement Clash(Reading r)
        {
            var kinds = Kinds.OrderBy(k => k[0] == r.Kind ? 0 : 1);
            return new XElement("assumption", A("type", "Clash"), A("word", r.Word), A("current", 1),
                A("template", "Assuming ${word} is ${desc1}. Use as ${desc2} instead"),
                kinds.Select(k => new XElement("value", A("name", k[0]), A("desc", k[1]), A("word", r.Word),
                    A("input", System.Net.WebUtility.UrlEncode("*C." + r.Word + "-_*" + k[0] + "-")))));
        }

        /// <summary>The result with a "More digits" / "Fewer digits" state; the last one sent back in podstate wins.</summary>
        static XElement ResultPod(Ask a, Reading r)
        {
            bool more = a.States.LastOrDefault(s => s.StartsWith("Result__")) == "Result__More digits";
            string state = more ? "Fewer digits" : "More digits";
            return Pod(a, "Result", "Result", 200, Number(r.Value, more ? 16 : 6),
                new XElement("states", new XElement("state", A("name", state), A("input", "Result__" + state))));
        }

        static XElement PropertiesPod(Ask a, Reading r)
        {
            string text;
            if (r.Arithmetic)
                text = (r.Value == Math.Floor(r.Value) ? (r.Value % 2 == 0 ? "even integer" : "odd integer") : "not an integer")
                    + ", " + (r.Value > 0 ? "positive" : r.Value < 0 ? "negative" : "zero");
            else
                text = r.Word + ": " + r.Word.Length + " letters, " + Regex.Matches(r.Word, "[aeiouyAEIOUY]").Count + " vowels, " + KindDesc(r.Kind);
            return Pod(a, "Properties", r.Arithmetic ? "Number properties" : "Properties", 300, text);
        }

        static XElement AsyncStub(Ask a)
        {
            return new XElement("pod", A("title", "Properties"), A("scanner", "Data"), A("id", "Properties"), A("position", 300),
                A("error", false), A("numsubpods", 0), A("async", a.Base + "/v2/async?pod=Properties&" + a.Raw));
        }

        static XElement ExtraPod(Ask a, Reading r)
        {
            return r.Arithmetic
                ? Pod(a, "ScientificNotation", "Scientific notation", 400, r.Value.ToString("0.#####E+0", CultureInfo.InvariantCulture))
                : Pod(a, "Reversed", "Reversed text", 400, new string(r.Text.Reverse().ToArray()));
        }

        static XElement WeatherBanner(Ask a, Reading r)
        {
            string chosen = a.States.LastOrDefault(s => s.StartsWith("WeatherBanner__"));
            int day = Math.Max(0, Array.IndexOf(WeatherStates, chosen == null ? null : chosen.Substring(15)));
            int celsius = 5 + r.Place.ToLowerInvariant().Sum(c => c) % 20 + 2 * day;
            bool fahrenheit = a.Units == "nonmetric" || a.Units != "metric" && a.Country == "us";
            string title = "Weather in " + r.Place + " (" + WeatherStates[day].ToLowerInvariant() + "): "
                + (fahrenheit ? celsius * 9 / 5 + 32 + " °F" : celsius + " °C");
            return new XElement("banner", A("type", "weather"), A("id", "WeatherBanner"), A("title", title), Img(a, title),
                new XElement("states", WeatherStates.Select(s => new XElement("state", A("name", s), A("input", "WeatherBanner__" + s)))));
        }

        internal static XElement Pod(Ask a, string id, string title, int position, string text, XElement states = null)
        {
            return new XElement("pod", A("title", title), A("scanner", "Simple"), A("id", id), A("position", position),
                A("error", false), A("numsubpods", 1),
                new XElement("subpod", A("title", ""), Img(a, text), new XElement("plaintext", text)), states);
        }

        static XElement Img(Ask a, string text)
        {
            int w = (int)Math.Round((7 * text.Length + 8) * a.Mag), h = (int)Math.Round(18 * a.Mag);
            return new XElement("img", A("src", a.Base + "/v2/image?w=" + w + "&h=" + h), A("alt", text), A("title", text),
                A("width", w), A("height", h));
        }

        internal static List<XElement> Filter(Ask a, List<XElement> pods)
        {
            return pods.Where(p => a.Include.Count == 0 || a.Include.Contains((string)p.Attribute("id"))).ToList();
        }

        internal static string Number(double v, int digits)
        {
            return v.ToString("G" + digits, CultureInfo.InvariantCulture);
        }

        internal static XAttribute A(string name, object value)
        {
            return new XAttribute(name, value);
        }
    }
}
