using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using CyvaLor.Components;
using CyvaLor.Components.Assumptions;
using CyvaLor.Components.Pods.Banners;
using CyvaLor.Components.Warnings;

namespace CyvaLor.Deserialization {
    /// <summary>
    /// After being deserialized from the XML, the query results are processed
    /// by this adapter to handle the addition of structure and make the result
    /// easier to use for UI code.
    /// </summary>
    public class DeserializedQueryResultAdapter : IDeserializedAdapter<QueryResult> {
        public const string AssumptionTypeClash = "Clash";
        public const string AssumptionTypeSubCategory = "SubCategory";
        public const string AssumptionTypeAttribute = "Attribute";
        public const string AssumptionTypeFormulaSelect = "FormulaSelect";
        public const string AssumptionTypeFormulaSolve = "FormulaSolve";
        public const string AssumptionTypeFormulaVariable = "FormulaVariable";
        public const string AssumptionTypeFormulaVariableOption = "FormulaVariableOption";
        public const string AssumptionTypeFormulaVariableInclude = "FormulaVariableInclude";
        public const string AssumptionTypeDiagram = "Diagram";
        /// <summary>
        /// Matches a placeholder such as ${word} or ${desc2}, optionally wrapped in double quotes.
        /// Group 1 holds the letters and group 2 the optional digits, so "${word1}" gives "word"
        /// and "1".
        /// </summary>
        public const string APITemplatePattern = "\\\"?\\${([a-zA-Z]+?)([0-9]+?)?}\\\"?";
        /// <summary>
        /// Matches the {n} placeholders that the desc replacement writes into the template,
        /// capturing n.
        /// </summary>
        public const string TemplatePattern = "{([0-9]+?)}";
        public const string BannerTypeBelretro = "belretro";
        public const string BannerTypeWeather = "weather";
        public const string BannerTypeAd = "ad";
        /// <summary>
        /// These two properties are shared state between reprocessTemplate and its regex callbacks.
        /// Calls on one instance must therefore not overlap.
        /// </summary>
        private DeserializedAssumption TrackingAssumption { get; set; }
        private int DescriptionCount { get; set; }

        #region IDeserializedAdapter Members

        public QueryResult Process(QueryResult deserialized) {
            QueryResult result = deserialized;

            // Perform any post-processing on the deserialized initial XML object
            resultPostProcessing(result);

            return result;
        }

        #endregion

        /// <summary>
        /// Performs all of the high level post-processing for assumptions, banners, generalizations, warnings, and the base pod.
        /// </summary>
        /// <param name="result">A deserialized query result object to perform post-processing on.</param>
        private void resultPostProcessing(QueryResult result) {
            processAssumptions(result);
            processBanners(result);
            processGeneralizations(result);
            processWarnings(result);
            processPodInfo(result);
        }

        /// <summary>
        /// After the assumptions are parsed according to the specification
        /// in the XML, replace the generic DeserializedAssumption object
        /// with a more appropriate strongly-typed assumption object.
        /// </summary>
        /// <param name="result">A deserialized query result object to perform post-processing on.</param>
        private void processAssumptions(QueryResult result) {
            List<Assumption> assumptions = result.Assumptions;
            List<Assumption> newAssumptions = new List<Assumption>(); // The assumptions to replace this.Assumptions with.

            if (assumptions.Count == 0) {
                return;
            }

            foreach (Assumption assumption in assumptions) {
                DeserializedAssumption assume = assumption as DeserializedAssumption;
                if (assume != null) {
                    // This must run before the typed assumption is built. It may drop the first
                    // entry of Values, and it sets PreTemplate and PostTemplate, which are copied
                    // below.
                    reprocessTemplate(assume);
                    Assumption genericAssumption = null;
                    int cur = 0;

                    switch (assume.Type) {
                        case AssumptionTypeClash:
                            genericAssumption = new ClashAssumption();
                            break;
                        case AssumptionTypeFormulaSelect:
                            genericAssumption = new FormulaSelectAssumption();
                            break;
                        case AssumptionTypeFormulaSolve:
                            genericAssumption = new FormulaSolveAssumption();
                            break;
                        case AssumptionTypeFormulaVariable:
                            genericAssumption = new FormulaVariableAssumption();
                            // Current is 1-based, so Current 2 selects component index 1. For
                            // every other type cur stays 0, so the first component leads.
                            cur = assume.Current - 1;
                            break;
                        case AssumptionTypeFormulaVariableInclude:
                            genericAssumption = new FormulaVariableIncludeAssumption();
                            break;
                        case AssumptionTypeFormulaVariableOption:
                            genericAssumption = new FormulaVariableOptionAssumption();
                            break;
                        case AssumptionTypeSubCategory:
                            genericAssumption = new SubCategoryAssumption();
                            break;
                        case AssumptionTypeAttribute:
                            genericAssumption = new AttributeAssumption();
                            break;
                        case AssumptionTypeDiagram:
                            genericAssumption = new DiagramAssumption { Image = assume.Image, Width = assume.Width, Height = assume.Height };
                            break;
                    }
                    if (genericAssumption != null) {
                        // It is a proper assumption type
                        int values_count = 0;
                        // skip this in the values list, it is the current assumption
                        int original_count = 0;
                        // this is the index in the original values list
                        bool skip = assume.Components != null && assume.Components.Count > 1;

                        // With more than one component, the current one goes first at index 0 and
                        // the rest follow in their original order. For example, components A, B, C
                        // with Current 2 become B, A, C with indices 0, 1, 2.
                        if (skip) {
                            // this was a valueset
                            AssumptionValue current_value = assume.Components[cur];
                            current_value.Index = values_count++;
                            current_value.Input = WebCore.WebUtility.DecodeString(current_value.Input);
                            genericAssumption.Values.Add(current_value);
                        }
                        // With a single component, or when skip is false, every component is added
                        // in order with consecutive indices from 0.
                        foreach (AssumptionValue val in assume.Components) {
                            if (skip) {
                                if (original_count == cur) {
                                    original_count++;
                                    continue;
                                } else {
                                    original_count++;
                                }
                            }
                            val.Index = values_count++;
                            val.Input = WebCore.WebUtility.DecodeString(val.Input);
                            genericAssumption.Values.Add(val);
                        }

                        // A type may derive from more than one of these bases, so each check is
                        // applied independently.
                        if (genericAssumption is DescriptionAssumption) {
                            (genericAssumption as DescriptionAssumption).Description = assume.Description;
                        }
                        if (genericAssumption is WordAssumption) {
                            (genericAssumption as WordAssumption).Word = assume.Word;
                        }
                        if (genericAssumption is TemplatedAssumption) {
                            TemplatedAssumption temp = genericAssumption as TemplatedAssumption;
                            temp.PreTemplate = assume.PreTemplate;
                            temp.PostTemplate = assume.PostTemplate;
                        }

                        newAssumptions.Add(genericAssumption);
                    }
                }
            }

            // Entries that are not DeserializedAssumption, or whose Type matches no case above,
            // are dropped here.
            result.Assumptions = newAssumptions; // Replace them all.
        }

        /// <summary>
        /// After banners are initially deserialized, convert to strongly-typed
        /// objects and add any new, valid banners according to the specification.
        /// </summary>
        /// <param name="result">A deserialized query result object to perform post-processing on.</param>
        private void processBanners(QueryResult result) {
            List<Banner> banners = result.Banners;
            List<Banner> newBanners = new List<Banner>();

            // Only DeserializedBanner entries with a known Type survive. Anything else is left out
            // of the new list.
            foreach (Banner banner in banners) {
                DeserializedBanner b = banner as DeserializedBanner;
                Banner generic = null;

                if (b != null) {
                    switch (banner.Type) {
                        case BannerTypeAd:
                            generic = new AdBanner { Site = b.Site, Text = b.Text, Url = b.Url, Thumbnail = b.ThumbnailSource };
                            break;
                        case BannerTypeWeather:
                            generic = new WeatherBanner { Title = b.Title, ID = b.ID, Image = b.Image, States = b.States };
                            break;
                        case BannerTypeBelretro:
                            generic = new BelretroBanner { Site = b.Site, Text = b.Text, Url = b.Url, Thumbnail = b.ThumbnailSource };
                            break;
                    }
                    if (generic != null) {
                        generic.Type = b.Type;
                        newBanners.Add(generic);
                    }
                }
            }

            result.Banners = newBanners;
        }

        /// <summary>
        /// Goes through all generalizations and parses them for their API URLs
        /// </summary>
        /// <param name="result"></param>
        private void processGeneralizations(QueryResult result) {
            List<Generalization> generalizations = result.Generalizations;
            foreach (Generalization g in generalizations) {
                this.parseGeneralization(g);
            }
        }

        /// <summary>
        /// Handles initial processing of warning messages
        /// </summary>
        /// <param name="result"></param>
        private void processWarnings(QueryResult result) {
            List<Warning> warnings = result.Warnings;
            List<Warning> newWarnings = new List<Warning>();

            foreach (Warning w in warnings) {
                // Reinterpret warnings are rebuilt as typed objects. Every other warning passes
                // through unchanged and keeps its position.
                if (w is DeserializedReinterpret) {
                    DeserializedReinterpret deserializedReinterpret = w as DeserializedReinterpret;
                    Reinterpret reinterpret = new Reinterpret();
                    reinterpret.Text = deserializedReinterpret.Text;
                    reinterpret.NewInterpretation = deserializedReinterpret.NewInterpretation;
                    reinterpret.Alternatives.AddRange(deserializedReinterpret.Alternatives);
                    newWarnings.Add(reinterpret);
                    continue;
                }
                newWarnings.Add(w);
            }

            result.Warnings = newWarnings;
        }

        /// <summary>
        /// Basic post-processing that should happen for all pods
        /// </summary>
        /// <param name="result"></param>
        private void processPodInfo(QueryResult result) {
            DeserializedPodAdapter adapter = new DeserializedPodAdapter();
            foreach (var pod in result.Pods) {
                adapter.Process(pod);
            }
        }

        /// <summary>
        /// Utilizes some pre-processing to understand what is going on with converting the assumption templates
        /// into something useful for the UI to work with.
        /// </summary>
        /// <param name="assume"></param>
        private void reprocessTemplate(DeserializedAssumption assume) {
            TrackingAssumption = assume;
            // This is reset per assumption because templateMatchReplacement increments it for each
            // desc placeholder.
            DescriptionCount = 0;

            string template = assume.Template;
            if (String.IsNullOrEmpty(template)) {
                return;
            }

            // Replacing the API placeholders first makes DescriptionCount known before the
            // multi-description branch below.
            string tempString = Regex.Replace(template, APITemplatePattern, templateMatchReplacement);
            if (DescriptionCount > 1 && TrackingAssumption.Values.Count > 0) {
                // Multi descriptionset
                AssumptionValue val = TrackingAssumption.Values.First();
                // With several descriptions, {0} is filled with the first value's Description.
                // Each remaining {n} is then shifted down by one to match Values after the removal
                // below. For example, "{0} or {1}" becomes "X or {0}".
                tempString = Regex.Replace(tempString.Replace("{0}", val.Description), TemplatePattern, reindexMatchReplacement);
                TrackingAssumption.Values.RemoveAt(0); // Remove the descriptive value as it is no longer required.
            }

            TrackingAssumption.Template = tempString;

            // The template is split around the first {0}; a template without one is all
            // PreTemplate. PostTemplate is assigned only when text follows the placeholder;
            // otherwise it keeps whatever value it already had.
            int tindex = tempString.IndexOf("{0}");
            TrackingAssumption.PreTemplate = tindex < 0 ? tempString : tempString.Substring(0, tindex);
            if (tindex >= 0 && (tindex + 3) < tempString.Length) {
                TrackingAssumption.PostTemplate = tempString.Substring(tindex + 3);
            }
        }

        /// <summary>
        /// Regex Callback for converting Assumption templates, only acts 
        /// against a word and desc match.
        /// </summary>
        /// <param name="match">The Regex Match</param>
        /// <returns>Replacement String</returns>
        private string templateMatchReplacement(Match match) {
            Group part1 = match.Groups[1];
            Group part2 = match.Groups[2];

            if (part1.Captures[0].ToString() == "word") {
                // With no values, a non-empty Word is returned whole and unquoted. With no values
                // and an empty Word, the placeholder vanishes.
                if (TrackingAssumption.Values.Count == 0 && TrackingAssumption.Word != "") {
                    // Total word list
                    return TrackingAssumption.Word;
                }
                if (TrackingAssumption.Values.Count == 0) {
                    return "";
                }
                string returnvalue = TrackingAssumption.Word;
                int wordMatch = 0;
                if (returnvalue == "") {
                    returnvalue = "the input";
                }
                if (part2.Success) {
                    wordMatch = Convert.ToInt32(part2.Captures[0].ToString());
                    // Template digits are 1-based, so ${word2} reads Values[1]. An index past the
                    // end keeps the assumption-level word.
                    wordMatch = wordMatch - 1;
                    if (wordMatch < TrackingAssumption.Values.Count) {
                        if (TrackingAssumption.Values[wordMatch].Word == "") {
                            returnvalue = "the input";
                        } else {
                            returnvalue = TrackingAssumption.Values[wordMatch].Word;
                        }
                    }
                }

                // Anything that is position zero is slated to take on the position of the word list
                //     it should also get quotes, but special ones that are fixed so that if we are 
                //     in an RTL Language, it does not switch around or anything
                if (wordMatch == 0 && returnvalue != "the input") {
                    returnvalue = "\"" + returnvalue + "\"";
                }

                return returnvalue;
            } else if (part1.Captures[0].ToString() == "desc") {
                // The count increases even when an empty string is returned, so it reflects the
                // placeholders in the template rather than the values present.
                this.DescriptionCount = this.DescriptionCount + 1;
                if (TrackingAssumption.Values.Count == 0) {
                    return "";
                }
                if (part2.Success) {
                    // The 1-based placeholder becomes a 0-based slot, so ${desc2} becomes {1}.
                    int index = Convert.ToInt32(part2.Captures[0].ToString()) - 1;
                    return "{" + index + "}";
                }
                return "{" + 0 + "}"; // No capture
            } else {
                // Unknown capture, don't bother replacing
                return "";
            }
        }

        /// <summary>
        /// Reindexes template pattern (first element - 1)
        /// </summary>
        /// <param name="match">The Regex Match</param>
        /// <returns>Replacement String</returns>
        private string reindexMatchReplacement(Match match) {
            Group part1 = match.Groups[1];
            int index;
            if (Int32.TryParse(part1.Captures[0].ToString(), out index)) {
                // Each {n} is shifted down by one, so {1} becomes {0}. A number that cannot be
                // parsed is left as it was.
                return String.Concat("{", index - 1, "}");
            }
            return match.ToString();
        }

        private string parseGeneralization(Generalization g) {
            string url = g.Url;

            //https://www.welvilia.com/input/?i=why&ig=1&s=625&id=NaturalLanguageResult1&lang=en-us
            //nlng.cgi?query=ob&trs=1&sa=sel|1-energy|1-magnetic|1-md-pwr|1-spin|5-quadrupole|1-dist|1-efd|1-freq|1-gfactor|1-oa|1-osc|1-sp|1-se|1-st|1-size|1-speed|1-tf|1-time|1-volume|1-wave|2-e|2-thermal|2-mag|2-sp|2-st

            string[] components = url.Substring(url.IndexOf('?') + 1).Split('&');
            foreach (string comp in components) {
                if (comp.StartsWith("id=")) {
                    g.Id = comp.Substring(3);
                } else if (comp.StartsWith("s=")) {
                    // The s parameter is parsed with Int32.Parse, which throws on a non-numeric
                    // value.
                    g.Server = Int32.Parse(comp.Substring(2));
                }
            }

            return url;
        }
    }
}
