/*
 * Builds the request URI for a query web service from one shared, mutable set of settings held by
 * a lazily created singleton. BuildQuery starts with appid and the input. It then uses reflection
 * to find every method whose name ends in QueryParameter, calls each on Instance and appends each
 * non-null pair or list of pairs, optionally followed by an MD5 signature over the sorted
 * parameters. The single-pod, generalization and timeout-scale builders overwrite properties, call
 * BuildQuery and then put the saved values back, so they rely on no other change to the same
 * object while they run. Assumptions, pod states, generalization id and server act as per-query
 * modifications that ClearQueryModifications resets together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;
using Windows.Devices.Geolocation;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.UI.Popups;
using CyvaLor.Components.Pods.States;
using static CyvaLor.Core.Utilities;
using CyvaLor.Platform;
using static CyvaLor.ViewModels.ViewModelFactory;
using SettingsConstants = CyvaLor.Core.SettingsConstants;

namespace CyvaLor.WebCore {
    public class QueryBuilder {
        /// <summary>
        /// Backing field for Instance; stays null until Instance is first read or assigned.
        /// </summary>
        private static QueryBuilder _queryBuilder;

        /// <summary>
        /// Comma-joined names of the nine formats below, excluding imagemap; it can be added to
        /// Formats as one element because GetFormatQueryParameter joins elements with commas.
        /// </summary>
        public const string AllFormats = FormatImage + "," + FormatHtml + "," + FormatMathematicaCell + "," + FormatPlaintext +
                                         "," + FormatMathematicaInput + "," + FormatMathematicaOutput + "," + FormatMathML +
                                         "," + FormatAudioSound + "," + FormatAudioWav;

        public const string FormatImage = "png";
        public const string FormatImageMap = "imagemap";
        public const string FormatHtml = "html";
        public const string FormatMathematicaCell = "ucell";
        public const string FormatPlaintext = "plaintext";
        public const string FormatMathematicaInput = "minput";
        public const string FormatMathematicaOutput = "moutput";
        public const string FormatMathML = "mathml";
        public const string FormatAudioSound = "sound";
        public const string FormatAudioWav = "wav";
        /// <summary>
        /// Parameter key names written into the query string, each paired with a value by the
        /// matching Get...QueryParameter method.
        /// </summary>
        private const string APPIDVariable = "appid";
        private const string InputVariable = "input";
        private const string FormatVariable = "format";
        private const string IncludePodVariable = "includepodid";
        private const string ExcludePodVariable = "excludepodid";
        private const string PodTitleVariable = "podtitle";
        private const string PodIndexVariable = "podindex";
        private const string GeneralizationIDVariable = "id";
        private const string ScannerVariable = "scanner";
        private const string AsyncVariable = "async";
        private const string LatLongVariable = "latlong";
        private const string LocationVariable = "location";
        private const string AssumptionVariable = "assumption";
        private const string PodStateVariable = "podstate";
        private const string UnitsVariable = "units";
        private const string WidthVariable = "width";
        private const string MaxWidthVariable = "maxwidth";
        private const string PlotWidthVariable = "plotwidth";
        private const string MagVariable = "mag";
        private const string ParseTimeoutVariable = "parsetimeout";
        private const string ScanTimeoutVariable = "scantimeout";
        private const string FormatTimeoutVariable = "formattimeout";
        private const string PodTimeoutVariable = "podtimeout";
        private const string ReinterpretVariable = "reinterpret";
        private const string BannersVariable = "banners";
        private const string TranslationVariable = "translation";
        private const string IgnoreCaseVariable = "ignorecase";
        private const string SigVariable = "sig";
        private const string SidebarLinksVariable = "sidebarlinks";
        private const string CountryCodeVariable = "countrycode";
        private const string LanguageCodeVariable = "languagecode";
        private const string ServerVariable = "s";

        /// <summary>
        /// In AddAssumption, an assumption starting with this prefix first removes every earlier
        /// assumption with the same prefix, so at most one formula-solve assumption remains.
        /// </summary>
        public const string FormulaSolvePrefix = "*FS-";
        public const string FormulaInputPrefix = "*F.";

        /// <summary>
        /// Sent as input only when non-empty; the constructor sets it to null, which overrides the
        /// field's empty-string initializer.
        /// </summary>
        public string Input {
            get { return _input; }
            set { _input = value; }
        }

        /// <summary>
        /// Maps a pod id to the states added through AddPodState; these states are read only when
        /// exactly one pod is included.
        /// </summary>
        private Dictionary<string, List<State>> PodStates { get; set; }

        // don't include in settings caching
        [IgnoreCopy]
        [XmlIgnore]
        public string ApplicationID { get; set; }

        /// <summary>
        /// Prepended to the sorted parameters before MD5 hashing in BuildQuery; when it is null or
        /// empty, no sig parameter is added.
        /// </summary>
        [XmlIgnore]
        [IgnoreCopy]
        public string ApplicationSecret { get; set; }

        /// <summary>
        /// Combined with the built query string by UriBuilder in BuildQuery.
        /// </summary>
        public string BaseUrl { get; set; }
        public List<string> Assumptions { get; set; }
        /// <summary>
        /// When null or empty, GetFormatQueryParameter sends png,imagemap; the constructor leaves
        /// it null.
        /// </summary>
        public List<string> Formats { get; set; }
        public List<string> IncludedPods { get; set; }
        public List<string> ExcludedPods { get; set; }
        public List<string> IncludedPodTitles { get; set; }
        public List<int> IncludedPodIndices { get; set; }
        public string GeneralizationID { get; set; }
        public List<string> ScannerList { get; set; }
        public bool? TranslateQuery { get; set; }
        public float? ReinterpretQuery { get; set; }
        public bool? Banners { get; set; }
        public float? ParseTimeout { get; set; }
        public float? ScanTimeout { get; set; }
        public float? FormatTimeout { get; set; }
        public float? PodTimeout { get; set; }
        public bool? Async { get; set; }
        public float? AsyncTimeout { get; set; }
        public string LatLong { get; set; }
        public string Units { get; set; }

        /// <summary>
        /// Rebuilt by BuildQuery on every read, so two reads differ if settings or LatLong changed
        /// between them.
        /// </summary>
        public Uri Url {
            get { return BuildQuery(); }
        }

        /// <summary>
        /// When false, UpdateGeoLocation skips the location service and sets LatLong to an empty
        /// string.
        /// </summary>
        public bool UseLocation { get; set; }
        public int? Width { get; set; }
        public int? MaxWidth { get; set; }
        public int? PlotWidth { get; set; }
        /// <summary>
        /// Multiplied with ScaleFactor into mag, each counting as 1 when null.
        /// </summary>
        public double? Magnification { get; set; }
        public double? ScaleFactor { get; set; }
        public bool SidebarLinks { get; set; }
        public bool RelatedQueries { get; set; }
        public int? Server { get; set; }
        public string ExcessQueryModification { get; set; }

        private string _input = "";

        /// <summary>
        /// Location service awaited by UpdateGeoLocation.
        /// </summary>
        private readonly Location _locService = new Location();

        /// <summary>
        /// Turns on translation, banners, async, sidebar links and location, sets reinterpret to
        /// 0.5, and takes the parse, scan and async timeouts from SettingsConstants. The format and
        /// pod timeouts, widths and magnification are left unset, so their parameters are omitted.
        /// Formats, Units, GeneralizationID and Server are not set here and stay null.
        /// </summary>
        public QueryBuilder() {
            BaseUrl = SettingsConstants.WelviLiaServer;
            ApplicationID = null;
            ApplicationSecret = null;
            Input = null;
            Assumptions = new List<string>();
            PodStates = new Dictionary<string, List<State>>();
            IncludedPods = new List<string>();
            IncludedPodTitles = new List<string>();
            IncludedPodIndices = new List<int>();
            ExcludedPods = new List<string>();
            ScannerList = new List<string>();
            TranslateQuery = true;
            ReinterpretQuery = 0.5f;
            Banners = true;
            ParseTimeout = SettingsConstants.DefaultParseTimeout;
            ScanTimeout = SettingsConstants.DefaultScanTimeout;
            FormatTimeout = null;
            PodTimeout = null;
            Async = true;
            AsyncTimeout = SettingsConstants.DefaultAsyncTimeout;
            SidebarLinks = true;
            RelatedQueries = true;
            LatLong = null;
            Width = null;
            MaxWidth = null;
            PlotWidth = null;
            Magnification = null;
            ExcessQueryModification = null;
            UseLocation = true;
        }
        /// <summary>
        /// Created on first read if nothing was assigned; assigning replaces the shared object that
        /// AddPodState and BuildQuery's reflected parameter calls use.
        /// </summary>
        public static QueryBuilder Instance {
            get {
                if (_queryBuilder == null) {
                    _queryBuilder = new QueryBuilder();
                }
                return _queryBuilder;
            }
            set { _queryBuilder = value; }
        }

        /// <summary>
        /// Stores into Instance.PodStates rather than this object's dictionary; a null id or state
        /// is ignored, and the same state can be added twice.
        /// </summary>
        public void AddPodState(string id, State state) {
            if (id == null || state == null) {
                return;
            }
            if (!Instance.PodStates.ContainsKey(id)) {
                Instance.PodStates.Add(id, new List<State>());
            }
            Instance.PodStates[id].Add(state);
        }

        public Uri BuildQuery() {
            List<KeyValuePair<string, string>> urlList = new List<KeyValuePair<string, string>>();
            // appid always comes first and is added even when ApplicationID is null; it then
            // yields "appid=" because string concatenation treats null as empty.
            urlList.Add(new KeyValuePair<string, string>(APPIDVariable, ApplicationID));
            if (!string.IsNullOrEmpty(Input)) {
                urlList.Add(new KeyValuePair<string, string>(InputVariable, WebUtility.EncodeString(Input)));
            }
            Type qbType = typeof(QueryBuilder);
            // GetRuntimeMethods includes the private Get...QueryParameter methods. A new parameter
            // therefore needs only a parameterless method with that suffix returning a pair, a
            // nullable pair or a list of pairs; any other result is skipped.
            IEnumerable<MethodInfo> methods = qbType.GetRuntimeMethods();
            foreach (var method in methods) {
                if (method.Name.EndsWith("QueryParameter")) {
                    // Parameter values are read from Instance, not this; property swaps made by
                    // the single-pod and scaling builders reach these values only when those
                    // builders run on Instance.
                    object param = method.Invoke(Instance, null);
                    // A nullable pair boxes to its inner pair when it has a value and to null when
                    // it does not, so an unset parameter fails both type tests and is dropped.
                    if (param is KeyValuePair<string, string>) {
                        var pair = (KeyValuePair<string, string>) param;
                        urlList.Add(new KeyValuePair<string, string>(pair.Key, WebUtility.EncodeString(pair.Value)));
                    } else if (param is List<KeyValuePair<string, string>>) {
                        foreach (var pair in (List<KeyValuePair<string, string>>) param) {
                            urlList.Add(new KeyValuePair<string, string>(pair.Key, WebUtility.EncodeString(pair.Value)));
                        }
                    }
                }
            }
            // Joins the pairs as key=value&key=value in list order; values were passed through
            // WebUtility.EncodeString when added, and keys are used as written.
            string paramString = "";
            foreach (var pair in urlList) {
                if (!string.IsNullOrEmpty(paramString)) {
                    paramString += "&";
                }
                paramString += pair.Key + "=" + pair.Value;
            }

            // sig
            if (ApplicationSecret != null && ApplicationSecret.Length > 0) {
                // sort & combine key + values to create md5 signature
                urlList.Sort(new UrlParamComparer());
                // Sorting happens after paramString is built, so the sent order is unchanged. The
                // signed text is the secret followed by each key and value with no separators. For
                // example, secret k with pairs appid=A then input=x gives kappidAinputx. The
                // hashed values are the same encoded text that is sent.
                string secretAndParamString = ApplicationSecret;
                foreach (var keyPair in urlList) {
                    secretAndParamString += keyPair.Key + keyPair.Value;
                }
                IBuffer buffMsg = CryptographicBuffer.ConvertStringToBinary(secretAndParamString,
                    BinaryStringEncoding.Utf8);
                HashAlgorithmProvider algProv = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Md5);

                var buffHash = algProv.HashData(buffMsg);
                // The hash goes out as hex in sig, appended last; Replace removes any hyphens from
                // the appended text.
                paramString += ("&" + SigVariable + "=" + CryptographicBuffer.EncodeToHexString(buffHash)).Replace("-", "");
            }

            // combine url and params to build query
            UriBuilder builder = new UriBuilder(BaseUrl);
            // Setting Query replaces any query string that BaseUrl already had.
            builder.Query = paramString;

            // Only when a debugger is attached does a URI whose original string isn't well formed
            // stop execution; otherwise the URI is returned as is.
            if (Debugger.IsAttached && !builder.Uri.IsWellFormedOriginalString()) {
                Debugger.Break();
            }

            return builder.Uri;
        }

        /// <summary>
        /// Scales each timeout for one build and restores the previous values afterwards. A null
        /// timeout stays null, because null times a float is null, except PodTimeout, which uses
        /// DefaultPodTimeout unscaled. For example, ScanTimeout 3 with scale 2 sends scantimeout=6.
        /// </summary>
        public Uri BuildQueryWithTimeoutScale(float scale) {
            float? originalScanTimeout = ScanTimeout;
            float? originalPodTimeout = PodTimeout;
            float? originalFormatTimeout = FormatTimeout;
            float? originalParseTimeout = ParseTimeout;
            float? originalAsyncTimeout = AsyncTimeout;

            ScanTimeout *= scale;
            PodTimeout = PodTimeout != null ? PodTimeout*scale : SettingsConstants.DefaultPodTimeout;
            FormatTimeout *= scale;
            ParseTimeout *= scale;
            AsyncTimeout *= scale;

            Uri result = BuildQuery();

            ScanTimeout = originalScanTimeout;
            PodTimeout = originalPodTimeout;
            FormatTimeout = originalFormatTimeout;
            ParseTimeout = originalParseTimeout;
            AsyncTimeout = originalAsyncTimeout;

            return result;
        }

        /// <summary>
        /// Builds a non-async query for one pod with scaled timeouts. Titles and indices are
        /// emptied so that only includepodid selects, and with that single pod
        /// GetPodStateQueryParameter can add the pod's stored states. The caller's list references
        /// are saved and reassigned rather than modified.
        /// </summary>
        public Uri BuildQueryWithTimeoutScaleForPod(float scale, string podId) {
            List<string> originalIncludedPods = IncludedPods;
            List<string> originalIncludedPodTitles = IncludedPodTitles;
            List<int> originalIncludedPodIndices = IncludedPodIndices;
            bool? originalAsync = Async;

            IncludedPodTitles = new List<string>();
            IncludedPodIndices = new List<int>();
            IncludedPods = new List<string> {podId};
            Async = false;
            Uri result = BuildQueryWithTimeoutScale(scale);

            IncludedPods = originalIncludedPods;
            IncludedPodTitles = originalIncludedPodTitles;
            IncludedPodIndices = originalIncludedPodIndices;
            Async = originalAsync;

            return result;
        }

        /// <summary>
        /// Pod, scan and format timeouts are fixed at 20, while parse and async timeouts are
        /// unchanged. A non-empty generalizationUrl builds a generalization query instead, which
        /// can return null. Every swapped value is restored before returning.
        /// </summary>
        public Uri BuildQueryForPod(string podid, string generalizationUrl = null) {
            Uri uri;

            List<string> originalIncludedPods = IncludedPods;
            List<string> originalIncludedPodTitles = IncludedPodTitles;
            List<int> originalIncludedPodIndices = IncludedPodIndices;
            bool? originalAsync = Async;
            float? originalPodTimeout = PodTimeout;
            float? originalScanTimeout = ScanTimeout;
            float? originalFormatTimeout = FormatTimeout;

            IncludedPodTitles = new List<string>();
            IncludedPodIndices = new List<int>();
            IncludedPods = new List<string> { podid };
            Async = false;
            PodTimeout = 20.0f;
            ScanTimeout = 20.0f;
            FormatTimeout = 20.0f;
            if (!string.IsNullOrEmpty(generalizationUrl)) {
                uri = BuildGeneralizationQuery(generalizationUrl);
            } else {
                uri = BuildQuery();
            }

            IncludedPods = originalIncludedPods;
            IncludedPodTitles = originalIncludedPodTitles;
            IncludedPodIndices = originalIncludedPodIndices;
            Async = originalAsync;
            PodTimeout = originalPodTimeout;
            ScanTimeout = originalScanTimeout;
            FormatTimeout = originalFormatTimeout;

            return uri;
        }

        /// <summary>
        /// Builds a follow-up query from a generalization address. Input and banners are left out,
        /// and the address's id and s are used, only while the request is built; all four are then
        /// restored. Returns null when the address carries no id parameter.
        /// </summary>
        public Uri BuildGeneralizationQuery(string genUrl) {
            Uri uri = null;

            string originalInput = Input;
            bool? originalBanners = Banners;
            string originalGeneralizationID = GeneralizationID;
            int? originalServer = Server;
            // Clearing Input and Banners keeps input and banners out of the built query; clearing
            // GeneralizationID keeps an earlier id from being used when the address lacks one.
            Input = null;
            Banners = null;
            GeneralizationID = null;

            // parse out genid and farm number (if present)
            var genUri = new Uri(genUrl);
            // Substring(1) drops the leading question mark. Keys are compared lower-cased and
            // values are kept as written; for example, ?ID=abc&s=3 sets GeneralizationID to abc
            // and Server to 3, and other keys are ignored. A pair without an equals sign, or an s
            // that is not an integer, throws.
            var genparams = genUri.Query.Substring(1).Split('&');
            foreach (var paramPair in genparams) {
                var indexEqual = paramPair.IndexOf('=');
                var param = paramPair.Substring(0, indexEqual).ToLower();
                var value = paramPair.Substring(indexEqual + 1);
                if (param == GeneralizationIDVariable) {
                    GeneralizationID = value;
                } else if (param == ServerVariable) {
                    Server = int.Parse(value);
                }
            }
            
            // query with given genid
            if (!string.IsNullOrEmpty(GeneralizationID)) {
                uri = BuildQuery();
            }

            Input = originalInput;
            Banners = originalBanners;
            GeneralizationID = originalGeneralizationID;
            Server = originalServer;

            return uri;
        }

        /// <summary>
        /// Assumptions and pod states are emptied in place rather than replaced, and clearing the
        /// generalization id and server means later queries omit id and s.
        /// </summary>
        public void ClearQueryModifications() {
            if (Assumptions != null) {
                Assumptions.Clear();
            }
            if (PodStates != null) {
                PodStates.Clear();
            }
            GeneralizationID = null;
            Server = null;
        }

        /// <summary>
        /// Writes Instance.LatLong as latitude,longitude in invariant culture; for example, 40.1
        /// and -88.2 give "40.1,-88.2". It writes an empty string when location is off or no
        /// position came back, which makes GetLatLongQueryParameter omit latlong.
        /// </summary>
        public async Task UpdateGeoLocation() {
            Geoposition geoposition = null;

            if (UseLocation) {
                geoposition = await _locService.UpdatePositionInformation();
            }

            if (geoposition != null) {
                QueryBuilder.Instance.LatLong = Convert.ToString(geoposition.Coordinate.Point.Position.Latitude, CultureInfo.InvariantCulture) + "," + Convert.ToString(geoposition.Coordinate.Point.Position.Longitude, CultureInfo.InvariantCulture);
            } else {
                QueryBuilder.Instance.LatLong = "";
            }
        }

        //
        // Assumptions

        public void AddAssumption(string value) {
            // A null value throws here. Values other than formula-solve ones are appended even if
            // already present.
            if (value.StartsWith(FormulaSolvePrefix)) {
                RemoveAssumptionsWithPrefix(FormulaSolvePrefix);
            }

            Assumptions.Add(value);
        }

        /// <summary>
        /// Each value goes through AddAssumption, so among several formula-solve values only the
        /// last one remains.
        /// </summary>
        public void AddAssumptions(IEnumerable<string> values) {
            foreach (string value in values) {
                AddAssumption(value);
            }
        }

        /// <summary>
        /// List.Remove drops only the first matching entry; a value that isn't present is ignored.
        /// </summary>
        public void RemoveAssumption(string value) {
            Assumptions.Remove(value);
        }

        /// <summary>
        /// Each value removes one occurrence, without the prefix handling that AddAssumption
        /// applies.
        /// </summary>
        public void RemoveAssumptions(IEnumerable<string> values) {
            foreach (string value in values) {
                Assumptions.Remove(value);
            }
        }

        public void ClearAssumptions() {
            Assumptions.Clear();
        }

        /// <summary>
        /// Matches are collected first because removing from the list while enumerating it would
        /// throw.
        /// </summary>
        public void RemoveAssumptionsWithPrefix(string prefix) {
            var assumptionsToRemove = new List<string>();
            foreach (string a in Assumptions) {
                if (a.StartsWith(prefix)) {
                    assumptionsToRemove.Add(a);
                }
            }
            foreach (string a in assumptionsToRemove) {
                Assumptions.Remove(a);
            }
        }

        /// <summary>
        /// Joins assumption=value pairs with &amp;; unlike BuildQuery, the values are not encoded,
        /// and an empty list gives an empty string.
        /// </summary>
        public string GetAssumptionString() {
            var assumptionList = GetAssumptionQueryParameter();
            if (assumptionList == null) {
                return "";
            }
            string assumptionString = "";
            foreach (var pair in assumptionList) {
                if (!string.IsNullOrEmpty(assumptionString)) {
                    assumptionString += "&";
                }
                assumptionString += pair.Key + "=" + pair.Value;
            }
            return assumptionString;
        }

        //
        // Query Parameters

        // format query parameter string
        private KeyValuePair<string, string>? GetFormatQueryParameter() {
            // Elements are joined with commas in list order; for example, [plaintext, png] gives
            // format=plaintext,png.
            if (Formats == null || Formats.Count == 0) {
                return new KeyValuePair<string, string>(FormatVariable, FormatImage + "," + FormatImageMap);
            }
            string formatString = "";
            for (int i = 0; i < Formats.Count; i++) {
                formatString += Formats[i];
                if (i != Formats.Count - 1) {
                    formatString += ",";
                }
            }
            return new KeyValuePair<string, string>(FormatVariable, formatString);
        }

        /// <summary>
        /// Returns one pair per assumption, so several assumptions repeat the key; an empty list
        /// adds nothing.
        /// </summary>
        private List<KeyValuePair<string, string>> GetAssumptionQueryParameter() {
            if (Assumptions == null) {
                return null;
            }
            var assumptionList = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < Assumptions.Count; i++) {
                assumptionList.Add(new KeyValuePair<string, string>(AssumptionVariable, Assumptions[i]));
            }

            return assumptionList;
        }

        // pod states query parameter string
        private KeyValuePair<string, string>? GetPodStateQueryParameter() {
            if (PodStates == null || PodStates.Count == 0) {
                return null;
            }
            // States are sent only when the query includes exactly one pod id that has stored
            // states, as the single-pod builders arrange. For example, states with values a and b
            // give podstate=a,b.
            if (IncludedPods == null || IncludedPods.Count != 1 || !PodStates.ContainsKey(IncludedPods[0])) {
                return null;
            }
            List<State> states = PodStates[IncludedPods[0]];
            if (states == null || states.Count == 0) {
                return null;
            }
            string stateString = "";
            foreach (var state in states) {
                if (!string.IsNullOrEmpty(stateString)) {
                    stateString += ",";
                }
                stateString += state.Value;
            }
            return new KeyValuePair<string, string>(PodStateVariable, stateString);
        }

        // translation query parameter string
        private KeyValuePair<string, string>? GetTranslationQueryParameter() {
            if (TranslateQuery == null) {
                return null;
            }
            // A bool converts to True or False, which ToLower turns into true or false; null omits
            // the parameter.
            return new KeyValuePair<string, string>(TranslationVariable,
                Convert.ToString(TranslateQuery, CultureInfo.InvariantCulture).ToLower());
        }

        // reinterpret query parameter string
        private KeyValuePair<string, string>? GetReinterpretQueryParameter() {
            if (ReinterpretQuery == null) {
                return null;
            }
            // The default 0.5 is sent as 0.5; invariant culture keeps a decimal point whatever the
            // user's locale.
            return new KeyValuePair<string, string>(ReinterpretVariable,
                Convert.ToString(ReinterpretQuery, CultureInfo.InvariantCulture).ToLower());
        }

        // banners query parameter string
        private KeyValuePair<string, string>? GetBannersQueryParameter() {
            if (Banners == null) {
                return null;
            }
            return new KeyValuePair<string, string>(BannersVariable,
                Convert.ToString(Banners, CultureInfo.InvariantCulture).ToLower());
        }

        // include pod query parameter string
        private List<KeyValuePair<string, string>> GetIncludePodQueryParameter() {
            // Each id becomes its own includepodid pair; an empty list returns an empty list,
            // which adds nothing.
            if (IncludedPods == null) {
                return null;
            }
            var podList = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < IncludedPods.Count; i++) {
                podList.Add(new KeyValuePair<string, string>(IncludePodVariable, IncludedPods[i]));
            }
            return podList;
        }

        // exclude pod query parameter string
        private List<KeyValuePair<string, string>> GetExcludePodQueryParameter() {
            // Works like the include list: one excludepodid pair per id, and nothing for an empty
            // list.
            if (ExcludedPods == null) {
                return null;
            }
            var podList = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < ExcludedPods.Count; i++) {
                podList.Add(new KeyValuePair<string, string>(ExcludePodVariable, ExcludedPods[i]));
            }
            return podList;
        }

        // included pod title query parameter string
        private List<KeyValuePair<string, string>> GetIncludePodTitleQueryParameter() {
            if (IncludedPodTitles == null || IncludedPodTitles.Count == 0) {
                return null;
            }
            var podTitleList = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < IncludedPodTitles.Count; i++) {
                podTitleList.Add(new KeyValuePair<string, string>(PodTitleVariable, IncludedPodTitles[i]));
            }
            return podTitleList;
        }

        // included pod index query parameter string
        private KeyValuePair<string, string>? GetIncludePodIndexQueryParameter() {
            // Indices are joined with commas; for example, [1, 3] gives podindex=1,3.
            if (IncludedPodIndices == null || IncludedPodIndices.Count == 0) {
                return null;
            }
            string podIndexString = "";
            for (int i = 0; i < IncludedPodIndices.Count; i++) {
                podIndexString += Convert.ToString(IncludedPodIndices[i], CultureInfo.InvariantCulture);
                if (i != IncludedPodIndices.Count - 1) {
                    podIndexString += ",";
                }
            }
            return new KeyValuePair<string, string>(PodIndexVariable, podIndexString);
        }

        // generalization ID query parameter string
        private KeyValuePair<string, string>? GetGeneralizationIDQueryParameter() {
            // An empty id counts as unset; BuildGeneralizationQuery sets it only while it builds.
            if (string.IsNullOrEmpty(GeneralizationID)) {
                return null;
            }
            return new KeyValuePair<string, string>(GeneralizationIDVariable, GeneralizationID);
        }

        // scanner query parameter string
        private KeyValuePair<string, string>? GetScannerQueryParameter() {
            // Names are joined with commas; for example, [A, B] gives scanner=A,B.
            if (ScannerList == null || ScannerList.Count == 0) {
                return null;
            }
            string scannerString = "";
            for (int i = 0; i < ScannerList.Count; i++) {
                scannerString += ScannerList[i];
                if (i != ScannerList.Count - 1) {
                    scannerString += ",";
                }
            }
            return new KeyValuePair<string, string>(ScannerVariable, scannerString);
        }

        // async query parameter string
        private KeyValuePair<string, string>? GetAsyncQueryParameter() {
            // Omitted when Async is null or false. Otherwise a set AsyncTimeout is sent as the
            // value instead of true; for example, 2.5 gives async=2.5.
            if (Async == null || Async == false) {
                return null;
            }

            if (AsyncTimeout != null) {
                return new KeyValuePair<string, string>(AsyncVariable,
                    Convert.ToString(AsyncTimeout, CultureInfo.InvariantCulture));
            } else {
                return new KeyValuePair<string, string>(AsyncVariable,
                    Convert.ToString(Async, CultureInfo.InvariantCulture).ToLower());
            }
        }

        // parse timeout query parameter string
        private KeyValuePair<string, string>? GetParseTimeoutQueryParameter() {
            // Each timeout is sent as its invariant-culture number and omitted when null.
            if (ParseTimeout == null) {
                return null;
            }
            return new KeyValuePair<string, string>(ParseTimeoutVariable,
                Convert.ToString(ParseTimeout, CultureInfo.InvariantCulture));
        }

        // scan timeout query parameter string
        private KeyValuePair<string, string>? GetScanTimeoutQueryParameter() {
            if (ScanTimeout == null) {
                return null;
            }
            return new KeyValuePair<string, string>(ScanTimeoutVariable,
                Convert.ToString(ScanTimeout, CultureInfo.InvariantCulture));
        }

        // format timeout query parameter string
        private KeyValuePair<string, string>? GetFormatTimeoutQueryParameter() {
            if (FormatTimeout == null) {
                return null;
            }
            return new KeyValuePair<string, string>(FormatTimeoutVariable,
                Convert.ToString(FormatTimeout, CultureInfo.InvariantCulture));
        }

        // pod timeout query parameter string
        private KeyValuePair<string, string>? GetPodTimeoutQueryParameter() {
            if (PodTimeout == null) {
                return null;
            }
            return new KeyValuePair<string, string>(PodTimeoutVariable,
                Convert.ToString(PodTimeout, CultureInfo.InvariantCulture));
        }

        // lat/long query parameter string
        private KeyValuePair<string, string>? GetLatLongQueryParameter() {
            // The empty string that UpdateGeoLocation writes when it has no position omits
            // latlong.
            if (string.IsNullOrEmpty(LatLong)) {
                return null;
            }
            return new KeyValuePair<string, string>(LatLongVariable, LatLong);
        }

        // width query parameter string
        private KeyValuePair<string, string>? GetWidthQueryParameter() {
            // The width parameters are omitted when null and otherwise sent as invariant-culture
            // integers.
            if (Width == null) {
                return null;
            }
            return new KeyValuePair<string, string>(WidthVariable,
                Convert.ToString(Width, CultureInfo.InvariantCulture));
        }

        // max width query parameter string
        private KeyValuePair<string, string>? GetMaxWidthQueryParameter() {
            if (MaxWidth == null) {
                return null;
            }
            return new KeyValuePair<string, string>(MaxWidthVariable,
                Convert.ToString(MaxWidth, CultureInfo.InvariantCulture));
        }

        // plot width query parameter string
        private KeyValuePair<string, string>? GetPlotWidthQueryParameter() {
            if(PlotWidth == null) {
                return null;
            }
            return new KeyValuePair<string, string>(PlotWidthVariable,
                Convert.ToString(PlotWidth, CultureInfo.InvariantCulture));
        }

        // mag query parameter string
        private KeyValuePair<string, string>? GetMagnificationQueryParameter() {
            // Always sent: the two factors are multiplied, with 1 used for either one that is
            // null. For example, Magnification 1.5 and ScaleFactor 2 give mag=3, and both null
            // give mag=1.
            return new KeyValuePair<string, string>(MagVariable,
                Convert.ToString((Magnification ?? 1) * (ScaleFactor ?? 1), CultureInfo.InvariantCulture));
        }

        // sidebarlinks query parameter string
        private KeyValuePair<string, string>? GetSidebarLinksQueryParameter() {
            // Always sent, as true or false.
            return new KeyValuePair<string, string>(SidebarLinksVariable,
                Convert.ToString(SidebarLinks, CultureInfo.InvariantCulture).ToLower());
        }

        // countrycode query parameter string, left out for a culture without a region
        private KeyValuePair<string, string>? GetCountryCodeQueryParameter() {
            // Takes the second hyphen-separated part of the culture name; for example, en-US gives
            // us, and a name without a hyphen omits the parameter.
            string[] culture = CultureInfo.CurrentCulture.Name.Split('-');
            if (culture.Length < 2) {
                return null;
            }
            return new KeyValuePair<string, string>(CountryCodeVariable,
                culture[1].ToLower());
        }

        // languagecode query parameter string
        private KeyValuePair<string, string>? GetLanguageCodeQueryParameter() {
            // Always sent: the part before the first hyphen, so en-US gives en; a culture with an
            // empty name sends an empty value.
            return new KeyValuePair<string, string>(LanguageCodeVariable,
                CultureInfo.CurrentCulture.Name.Split('-')[0].ToLower());
        }

        // server query parameter string
        private KeyValuePair<string, string>? GetServerQueryParameter() {
            // Set from the s value in BuildGeneralizationQuery and cleared by
            // ClearQueryModifications.
            if(Server == null) {
                return null;
            }
            return new KeyValuePair<string, string>(ServerVariable,
                Convert.ToString(Server, CultureInfo.InvariantCulture));
        }

        private KeyValuePair<string, string>? GetUnitsQueryParameter() {
            // Units are sent as written, with only the encoding applied in BuildQuery; null omits
            // them.
            if(Units == null) {
                return null;
            }
            return new KeyValuePair<string, string>(UnitsVariable,Units);
        }
    }
}
