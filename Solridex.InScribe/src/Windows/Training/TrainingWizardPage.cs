/*
 * The two pages of the training wizard: Program and Lesson.
 */
using Solridex.InScribe.Subsystems.Job;

namespace Solridex.InScribe.Windows.Training
{
    public enum TrainingWizardPage
    {
        Program,
        Lesson
    }
}
