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
        public readonly List<string> Assumptions, States, Include, Formats;
        public readonly bool Banners, Async, Quick, Sidebar, Translate;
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
            Formats = ((string)q["format"] ?? "").Split(',').ToList();
            Banners = q["banners"] == "true";
            Sidebar = q["sidebarlinks"] == "true";
            Translate = q["translation"] == "true";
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
        public string Text, Word, Kind, Place, Suggestion, FutureTopic, Topic, Language, Attribute, Count, Unit, PlaceKind;
        public List<XElement> Warnings = new List<XElement>();
        public List<string> Tips = new List<string>();
    }

    public static class Answers
    {
        static readonly string[][] Kinds = { new[] { "Word", "a word" }, new[] { "GivenName", "a given name" }, new[] { "City", "a city" } };
        static readonly string[][] PlaceKinds = { new[] { "City", "a city" }, new[] { "Region", "a region" }, new[] { "Country", "a country" } };
        static readonly string[][] Counts = { new[] { "Letters", "the number of letters" }, new[] { "Vowels", "the number of vowels" }, new[] { "Consonants", "the number of consonants" } };
        static readonly string[] WeatherStates = { "Now", "Tomorrow", "Next week" };
        static readonly string[] Precisions = { "3 digits", "6 digits", "10 digits" };
        static readonly string[] Shopping = { "buy", "price", "shop" };
        /// <summary>Short name, long name, factor to the SI unit, SI unit.</summary>
        static readonly string[][] Units = { new[] { "m", "meters", "1", "m" }, new[] { "km", "kilometers", "1000", "m" }, new[] { "ft", "feet", "0.3048", "m" },
            new[] { "in", "inches", "0.0254", "m" }, new[] { "mi", "miles", "1609.344", "m" }, new[] { "kg", "kilograms", "1", "kg" },
            new[] { "lb", "pounds", "0.45359237", "kg" }, new[] { "s", "seconds", "1", "s" }, new[] { "min", "minutes", "60", "s" }, new[] { "h", "hours", "3600", "s" } };
        /// <summary>Letters of another script than Latin, and the language they are taken for.</summary>
        static readonly (char, char, string)[] Scripts = { ('\u0370', '\u03FF', "Greek"), ('\u0400', '\u04FF', "Russian"), ('\u0590', '\u05FF', "Hebrew"),
            ('\u0600', '\u06FF', "Arabic"), ('\u3040', '\u30FF', "Japanese"), ('\u4E00', '\u9FFF', "Chinese"), ('\uAC00', '\uD7AF', "Korean") };
        /// <summary>Accented letters, and the language they are taken for.</summary>
        static readonly string[][] Accents = { new[] { "äöüß", "German" }, new[] { "ñáíóú¿¡", "Spanish" }, new[] { "ãõ", "Portuguese" }, new[] { "çéèêëàâîïôûùœ", "French" } };
        static readonly Dictionary<string, string> Terms = new Dictionary<string, string> { { "even integer", "an integer that 2 divides" },
            { "odd integer", "an integer that 2 does not divide" }, { "not an integer", "a number with a fractional part" },
            { "positive", "greater than zero" }, { "negative", "less than zero" }, { "zero", "neither positive nor negative" } };

        /// <summary>An arithmetic input that divides by zero fails the evaluator (500); one whose value overflows would not be done in time (408); else 0.</summary>
        public static int Status(Ask a)
        {
            try
            {
                double v;
                return Calc.LooksArithmetic(a.Input) && !Calc.TryEvaluate(a.Input, out v) && double.IsInfinity(v) ? 408 : 0;
            }
            catch (DivideByZeroException)
            {
                return 500;
            }
        }

        public static XElement Query(Ask a, string error)
        {
            var clock = Stopwatch.StartNew();
            if (error != null)
                return Error(1, error);
            if (a.Input.Length == 0)
                return Error(2, "No input given");
            if (Regex.IsMatch(a.Input, @"<\s*/?\s*[a-zA-Z]"))
                return Error(3002, "Input with markup is blocked");
            if (Formula.Matches(a.Input))
                return Formula.Query(a, clock);
            Reading r = Read(a);
            double parse = clock.Elapsed.TotalSeconds;
            var pods = new List<XElement>();
            string data = r.Arithmetic ? "Math" : r.Unit != null ? "Quantity" : r.Place != null ? "Weather" : "Word";
            var banners = (r.Place == null ? new XElement[0] : new[] { WeatherBanner(a, r) }).Concat(SiteBanners(a, r)).ToList();
            if (r.Understood)
            {
                pods.Add(InputPod(a, r));
                if (r.Arithmetic)
                    pods.Add(ResultPod(a, r));
                else if (r.Attribute != null || r.Unit != null)
                    pods.Add(Pod(a, "Result", "Result", 200, r.Unit != null ? Converted(r) : Counted(r).ToString(CultureInfo.InvariantCulture)));
                if (r.Place != null)
                    pods.Add(LocationPod(a, r));
                if (r.Unit == null)
                    pods.Add(a.Async ? AsyncStub(a) : PropertiesPod(a, r));
                if (!a.Quick)
                    pods.Add(ExtraPod(a, r));
            }
            pods = Filter(a, pods);
            bool recalc = r.Understood && a.Quick && Filter(a, new List<XElement> { ExtraPod(a, r) }).Count > 0;
            return new XElement("queryresult", A("success", r.Understood), A("error", false), A("numpods", pods.Count),
                A("datatypes", data), A("timedout", recalc ? "Simple" : ""), A("timedoutpods", ""),
                A("timing", clock.Elapsed.TotalSeconds), A("parsetiming", parse), A("parsetimedout", false),
                A("recalculate", recalc ? a.Base + "/v2/recalculate?" + a.Raw : ""),
                A("id", Id(a)), A("version", "2.6"), A("input", a.Input),
                A("related", r.Understood ? a.Base + "/v2/related?" + a.Raw : ""),
                pods,
                r.Word == null ? null : new XElement("assumptions",
                    r.Attribute != null ? Choice("Attribute", r.Attribute, "*AT." + r.Attribute + "-_*", Counts, r.Count) : Choice("Clash", r.Word, "*C." + r.Word + "-_*", Kinds, r.Kind),
                    r.Place == null ? null : Choice("SubCategory", r.Place, "*SC." + r.Place + "-_*", PlaceKinds, r.PlaceKind)),
                r.Warnings.Count == 0 ? null : new XElement("warnings", r.Warnings),
                r.Tips.Count == 0 ? null : new XElement("tips", r.Tips.Select(t => new XElement("tip", A("text", t)))),
                r.Language == null ? null : new XElement("languagemsg", A("english", "Input in " + r.Language + " is not supported yet; please use English.")),
                r.Topic == null ? null : new XElement("generalization", A("topic", r.Topic), A("desc", "General results for:"),
                    A("url", a.Base + "/v2/query?id=G" + Convert.ToHexString(Encoding.UTF8.GetBytes(r.Topic)) + "&s=1")),
                r.Suggestion == null ? null : new XElement("didyoumeans",
                    new XElement("didyoumean", A("score", 0.8), A("level", "medium"), r.Suggestion)),
                r.FutureTopic == null ? null : new XElement("futuretopic", A("topic", r.FutureTopic),
                    A("msg", "Development of this topic is under investigation...")),
                a.Banners && banners.Count > 0 ? new XElement("banners", banners) : null,
                !r.Understood ? null : new XElement("sources", new XElement("source", A("url", a.Base + "/sources/" + data + "Data.html"), A("text", data + " data"))),
                !a.Sidebar || r.Word == null ? null : new XElement("sidebarlinks", new XElement("sidebarlink", A("text", r.Word), A("source", "Dictionary"),
                    A("url", a.Base + "/input/?i=" + Uri.EscapeDataString("define " + r.Word)), new XElement("excerpt", Interpretation(r)))));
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
                : new[] { (r.Word ?? r.Text) + " etymology", "words that rhyme with " + (r.Word ?? r.Text), r.Text + " in Spanish", "mathworld:" + (r.Word ?? r.Text) };
            return new XElement("relatedqueries", items.Select(i => new XElement("relatedquery", A("input", i))));
        }

        internal static string Id(Ask a)
        {
            return "Q" + (a.Input.Aggregate(17, (h, c) => h * 31 + c) & 0xffffff).ToString("X");
        }

        internal static XElement Error(int code, string message)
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
                // A repair that only closes or drops brackets is made at once, with a warning.
                if (r.Suggestion != null && Regex.Replace(r.Suggestion, @"[()\s]", "") == Regex.Replace(a.Input, @"[()\s]", ""))
                {
                    r.Understood = Calc.TryEvaluate(r.Text = r.Suggestion, out r.Value);
                    r.Suggestion = null;
                    r.Warnings.Add(new XElement("delimiters", A("text", "An attempt was made to fix mismatched parentheses, brackets, or braces.")));
                }
                return r;
            }
            r.Language = Scripts.Where(sc => a.Input.Any(c => char.IsLetter(c) && c >= sc.Item1 && c <= sc.Item2)).Select(sc => sc.Item3).FirstOrDefault();
            if (r.Language != null)
            {
                r.Understood = false;
                return r;
            }
            // Accented letters are taken as another language and read without their accents.
            string input = new string(a.Input.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Replace("ß", "ss");
            if (!a.Translate)
                input = a.Input;
            else if (input != a.Input)
                r.Warnings.Add(new XElement("translation", A("phrase", a.Input), A("trans", input),
                    A("lang", Accents.Where(l => a.Input.ToLowerInvariant().Any(l[0].Contains)).Select(l => l[1]).FirstOrDefault() ?? "another language")));
            Match quantity = Regex.Match(input, @"^(\d+(?:\.\d+)?) *([a-zA-Z]+)$");
            if (quantity.Success && Units.Any(u => u[0] == quantity.Groups[2].Value))
            {
                r.Value = double.Parse(quantity.Groups[1].Value, CultureInfo.InvariantCulture);
                r.Unit = quantity.Groups[2].Value;
                r.Text = input;
                return r;
            }
            var words = new List<string>();
            var unknown = new List<string>();
            foreach (string token in input.Split(' ', StringSplitOptions.RemoveEmptyEntries))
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
                r.Tips.AddRange(unknown.Select(u => "\"" + u + "\" is not a known word: check its spelling, or use a word you know"));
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
            r.Kind = Chosen(a, "*C." + r.Word + "-_*", Kinds);
            // "<attribute> of <word>": the attribute is read as a count of the word's letters.
            if (words.Count == 3 && words[1].Equals("of", StringComparison.OrdinalIgnoreCase))
            {
                r.Attribute = words[0];
                r.Word = words[2];
                r.Count = Chosen(a, "*AT." + r.Attribute + "-_*", Counts);
                return r;
            }
            int w = words.FindIndex(s => s.Equals("weather", StringComparison.OrdinalIgnoreCase));
            if (w >= 0)
            {
                var after = words.Skip(w + 1).SkipWhile(s => s == "in" || s == "for" || s == "at").ToList();
                r.Place = after.Count > 0 ? string.Join(" ", after) : w > 0 ? string.Join(" ", words.Take(w))
                    : string.IsNullOrEmpty(a.LatLong) ? "your location" : "lat/long " + a.LatLong;
                r.PlaceKind = Chosen(a, "*SC." + r.Place + "-_*", PlaceKinds);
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
            if (r.Unit != null)
                return Number(r.Value, 6) + " " + Units.First(u => u[0] == r.Unit)[1];
            if (r.Attribute != null)
                return r.Word + " | " + Counts.First(c => c[0] == r.Count)[1];
            string desc = KindDesc(r.Kind);
            return r.Word + " (" + desc.Substring(desc.IndexOf(' ') + 1) + ")" + r.Text.Substring(r.Word.Length);
        }

        /// <summary>The option of a choice sent back last in an assumption (prefix + name + "-"), else the first.</summary>
        static string Chosen(Ask a, string prefix, string[][] options)
        {
            string chosen = a.Assumptions.LastOrDefault(s => s.StartsWith(prefix));
            return options.Select(o => o[0]).FirstOrDefault(o => chosen == prefix + o + "-") ?? options[0][0];
        }

        /// <summary>An assumption on a word (a clash of meanings, the kind of a place, what an attribute counts): the chosen option first, the others as alternatives.</summary>
        static XElement Choice(string type, string word, string prefix, string[][] options, string chosen)
        {
            return new XElement("assumption", A("type", type), A("word", word), A("current", 1),
                A("template", "Assuming ${word} is ${desc1}. Use as ${desc2} instead"),
                options.OrderBy(o => o[0] == chosen ? 0 : 1).Select(o => new XElement("value", A("name", o[0]), A("desc", o[1]), A("word", word),
                    A("input", System.Net.WebUtility.UrlEncode(prefix + o[0] + "-")))));
        }

        static int Counted(Reading r)
        {
            int letters = r.Word.Count(char.IsLetter), vowels = Regex.Matches(r.Word, "[aeiouyAEIOUY]").Count;
            return r.Count == "Vowels" ? vowels : r.Count == "Consonants" ? letters - vowels : letters;
        }

        /// <summary>The quantity in its SI unit.</summary>
        static string Converted(Reading r)
        {
            string[] unit = Units.First(u => u[0] == r.Unit);
            return Number(r.Value * double.Parse(unit[2], CultureInfo.InvariantCulture), 6) + " " + Units.First(u => u[0] == unit[3])[1];
        }

        /// <summary>The input as read; the words of an interpretation are each an area of its image that asks for that word alone.</summary>
        static XElement InputPod(Ask a, Reading r)
        {
            string text = r.Arithmetic ? r.Text : Interpretation(r);
            XElement pod = Pod(a, "Input", r.Arithmetic ? "Input" : "Input interpretation", 100, text);
            if (r.Unit != null)
                pod.Add(new XElement("infos", new XElement("info", A("text", "Units"), new XElement("units",
                    Units.Where(u => u[0] == r.Unit || u[0] == Units.First(v => v[0] == r.Unit)[3]).OrderBy(u => u[0] != r.Unit).Select(u => new XElement("unit", A("short", u[0]), A("long", u[1])))))));
            string[] words = r.Text.Split(' ');
            if (r.Arithmetic || r.Unit != null || r.Attribute != null || words.Length < 2 || !a.Formats.Contains("imagemap"))
                return pod;
            var rects = new List<XElement>();
            int at = 0;
            foreach (string word in words)
            {
                at = text.IndexOf(word, at, StringComparison.Ordinal);
                rects.Add(new XElement("rect", A("left", Math.Round((4 + 7 * at) * a.Mag)), A("top", 0), A("right", Math.Round((4 + 7 * (at + word.Length)) * a.Mag)),
                    A("bottom", Math.Round(18 * a.Mag)), A("query", System.Net.WebUtility.UrlEncode(word)), A("title", word)));
                at += word.Length;
            }
            pod.Element("subpod").Add(new XElement("imagemap", rects));
            return pod;
        }

        /// <summary>The result with a "More digits" / "Fewer digits" state; the last one sent back in podstate wins.</summary>
        static XElement ResultPod(Ask a, Reading r)
        {
            bool more = a.States.LastOrDefault(s => s.StartsWith("Result__")) == "Result__More digits";
            string state = more ? "Fewer digits" : "More digits";
            return Pod(a, "Result", "Result", 200, Number(r.Value, more ? 16 : 6),
                new XElement("states", new XElement("state", A("name", state), A("input", "Result__" + state))));
        }

        /// <summary>A number's properties, with the definitions of their terms; a word's, with a link to more about it.</summary>
        static XElement PropertiesPod(Ask a, Reading r)
        {
            string text;
            if (r.Arithmetic)
                text = (r.Value == Math.Floor(r.Value) ? (r.Value % 2 == 0 ? "even integer" : "odd integer") : "not an integer")
                    + ", " + (r.Value > 0 ? "positive" : r.Value < 0 ? "negative" : "zero");
            else
                text = r.Word + ": " + r.Word.Length + " letters, " + Regex.Matches(r.Word, "[aeiouyAEIOUY]").Count + " vowels, " + KindDesc(r.Kind);
            XElement pod = Pod(a, "Properties", r.Arithmetic ? "Number properties" : "Properties", 300, text);
            if (r.Arithmetic)
                pod.Add(new XElement("definitions", text.Split(", ").Select(t => new XElement("definition", A("word", t), A("desc", Terms[t])))),
                    new XElement("notes", new XElement("note", "Properties of the value " + Number(r.Value, 16))));
            else
                pod.Add(new XElement("infos", new XElement("info", A("text", "More about " + r.Word),
                    new XElement("link", A("url", a.Base + "/input/?i=" + Uri.EscapeDataString(r.Word + " etymology")), A("text", r.Word + " etymology")))));
            return pod;
        }

        static XElement AsyncStub(Ask a)
        {
            return new XElement("pod", A("title", "Properties"), A("scanner", "Data"), A("id", "Properties"), A("position", 300),
                A("error", false), A("numsubpods", 0), A("async", a.Base + "/v2/async?pod=Properties&" + a.Raw));
        }

        /// <summary>A number in scientific notation, to the precision chosen from its state list; a text reversed.</summary>
        static XElement ExtraPod(Ask a, Reading r)
        {
            string chosen = a.States.LastOrDefault(s => s.StartsWith("ScientificNotation__"));
            string precision = Precisions.FirstOrDefault(p => chosen == "ScientificNotation__" + p) ?? Precisions[1];
            string format = "0." + new string('#', int.Parse(precision.Split(' ')[0]) - 1) + "E+0";
            return r.Arithmetic
                ? Pod(a, "ScientificNotation", "Scientific notation", 400, r.Value.ToString(format, CultureInfo.InvariantCulture),
                    new XElement("states", new XElement("statelist", A("value", "ScientificNotation__" + precision),
                        Precisions.Select(p => new XElement("state", A("name", p), A("input", "ScientificNotation__" + p))))))
                : Pod(a, "Reversed", "Reversed text", 400, new string(r.Text.Reverse().ToArray()));
        }

        /// <summary>Where the place is, with a map link at that point (from the position sent, else from the name and kind).</summary>
        static XElement LocationPod(Ask a, Reading r)
        {
            int h = Place(r).Aggregate(17, (x, c) => x * 31 + c) & 0xffffff;
            string ll = r.Place.StartsWith("lat/long ") ? a.LatLong : FormattableString.Invariant($"{h % 1400 / 10.0 - 70:0.0},{h / 1400 % 3600 / 10.0 - 180:0.0}");
            XElement pod = Pod(a, "Location", "Location", 150, Place(r) + " at " + ll);
            pod.Add(new XElement("infos", new XElement("info", A("text", "Map"), new XElement("link", A("text", "Satellite image"),
                A("url", "https://maps.google.com/maps?q=" + Uri.EscapeDataString(r.Place) + "&ll=" + ll)))));
            return pod;
        }

        /// <summary>The place, with its kind when it is not the first one.</summary>
        static string Place(Reading r)
        {
            return r.PlaceKind == PlaceKinds[0][0] ? r.Place : r.Place + " (" + r.PlaceKind.ToLowerInvariant() + ")";
        }

        /// <summary>A shopping word brings an ad for the rest of the input; a web domain in it, a banner of that site.</summary>
        static IEnumerable<XElement> SiteBanners(Ask a, Reading r)
        {
            string[] words = r.Text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string rest = string.Join(" ", words.Where(w => !Shopping.Contains(w.ToLowerInvariant())));
            if (rest.Length > 0 && rest.Length < r.Text.Length)
                yield return new XElement("banner", A("type", "ad"), A("site", "Shop"), A("text", "Offers for " + rest),
                    A("url", a.Base + "/shop?q=" + Uri.EscapeDataString(rest)), A("thumbnail", a.Base + "/v2/image?w=60&h=60"));
            foreach (string domain in words.Where(w => Regex.IsMatch(w, @"^[\w-]+(\.[\w-]+)*\.[a-zA-Z]{2,}$")))
                yield return new XElement("banner", A("type", "belretro"), A("site", domain.ToLowerInvariant()), A("text", "Visit the site"),
                    A("url", "http://" + domain.ToLowerInvariant() + "/"), A("thumbnail", a.Base + "/v2/image?w=60&h=60"));
        }

        static XElement WeatherBanner(Ask a, Reading r)
        {
            string chosen = a.States.LastOrDefault(s => s.StartsWith("WeatherBanner__"));
            int day = Math.Max(0, Array.IndexOf(WeatherStates, chosen == null ? null : chosen.Substring(15)));
            int celsius = 5 + Place(r).ToLowerInvariant().Sum(c => c) % 20 + 2 * day;
            bool fahrenheit = a.Units == "nonmetric" || a.Units != "metric" && a.Country == "us";
            string title = "Weather in " + Place(r) + " (" + WeatherStates[day].ToLowerInvariant() + "): "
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
