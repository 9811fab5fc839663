// Stand-in (temporary, branch xaml): types of the `query` branch's namespaces that the XAML input events and voice activation need; whoever merges `query` and `xaml` keeps query's types (with these members) and deletes this file.
using System.Collections.Generic;

namespace Windows.System
{
    public enum VirtualKey { None = 0, Back = 8, Tab = 9, Enter = 13, Escape = 27, Space = 32 }
}

namespace Windows.Media.SpeechRecognition
{
    public sealed class SpeechRecognitionSemanticInterpretation
    {
        public IReadOnlyDictionary<string, IReadOnlyList<string>> Properties { get; set; }
    }

    public sealed class SpeechRecognitionResult
    {
        public string Text { get; set; }
        public IReadOnlyList<string> RulePath { get; set; }
        public SpeechRecognitionSemanticInterpretation SemanticInterpretation { get; set; }
    }
}
