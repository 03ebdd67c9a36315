/*
 * Holds the image paths used for the dictation media icon and its play and pause states.
 */
namespace Solridex.InScribe;
internal class Constants
{
    public const string DictationMediaIconPath = "/Images/Icons16/play_s.png";
    public const string DictationMediaPauseIconPath = "/Images/Icons16/control_pause_blue.png";

    public const string DictationMediaPlayIconPath = "/Images/Icons16/control_play_blue.png";

}
