// Stand-in for Windows.Media.SpeechRecognition: the result of a voice command, filled in by the phone shell.
using System.Collections.Generic;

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
