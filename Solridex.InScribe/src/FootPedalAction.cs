/*
 * Three actions a foot pedal can trigger: play, rewind and forward.
 */
namespace Solridex.InScribe
{
    public enum FootPedalAction
    {
        Play,
        Rewind,
        Forward
    }
}
