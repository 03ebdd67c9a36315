/*
 * Integer codes 1 to 8 name draft formats, one per name, and none is zero. Because they are public
 * consts, each value is compiled into every caller.
 */
namespace Solridex.InScribe
{
    public static class STTDraftFormat
    {
        public const int nuancecds = 1;
        public const int pivo = 2;
        public const int azurespeechapi31 = 3;
        public const int azurespeechapi322 = 4;
        public const int geminiasr = 5;
        public const int plaintext = 6;
        public const int sonioxv1 = 7;
        public const int geminiAsr2 = 8;
    }
}
