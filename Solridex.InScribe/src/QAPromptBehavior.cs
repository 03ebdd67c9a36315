/*
 * Four settings for when a QA prompt appears, ranging from always to never.
 */
namespace Solridex.InScribe
{
    public enum QAPromptBehavior
    {
        Always,
        InQuestion,
        InQuestionAndUnmarked,
        Never
    }
}
