// Stand-in for Windows.Media.SpeechRecognition: the result of a voice command, built by the phone shell.
using System.Collections.Generic;

namespace Windows.Media.SpeechRecognition
{
    public sealed class SpeechRecognitionSemanticInterpretation
    {
        public SpeechRecognitionSemanticInterpretation(IReadOnlyDictionary<string, IReadOnlyList<string>> properties) { Properties = properties; }
        public IReadOnlyDictionary<string, IReadOnlyList<string>> Properties { get; }
    }

    public sealed class SpeechRecognitionResult
    {
        public SpeechRecognitionResult(IReadOnlyList<string> rulePath, SpeechRecognitionSemanticInterpretation semanticInterpretation)
        {
            RulePath = rulePath;
            SemanticInterpretation = semanticInterpretation;
        }

        public IReadOnlyList<string> RulePath { get; }
        public SpeechRecognitionSemanticInterpretation SemanticInterpretation { get; }
    }
}
