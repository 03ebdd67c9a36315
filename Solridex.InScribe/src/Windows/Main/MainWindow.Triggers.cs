using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Solridex.InScribe.ViewModels;

namespace Solridex.InScribe.Windows.Main;

/// <summary>
/// The handlers MainWindow.xaml names: the job list's open path, and the
/// commands that run on a slider, a panel's focus or the QA ratings panel rather than on a click.
/// </summary>
public partial class MainWindow
{
    /// <summary>
    /// A row chosen in the job list opens its job the way a jump to a job number does: the current
    /// job is deactivated, then the chosen one activated. The current job's own row does nothing.
    /// </summary>
    private async void jobsDataGridControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (jobsDataGridControl.SelectedItem is not AvailableJobViewModel availableJob
            || availableJob.LocalId == MainWindowViewModel.CurrentJob?.LocalId)
        {
            return;
        }
        try
        {
            var cancellationToken = GetSessionCancellationToken();
            if (JobSubsystem.GetCurrentJob() != null)
            {
                await JobSubsystem.DeactivateJobAsync(cancellationToken);
            }
            await JobSubsystem.ActivateJobAsync(availableJob.LocalId, cancellationToken);
        }
        catch (Exception ex)
        {
            traceSource.TraceEvent(TraceEventType.Error, 0, "Failed to open the chosen job: {0}", ex);
        }
    }

    private void PlaybackRateSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) =>
        ExecuteIfEnabled(MainWindowViewModel.SetPlaybackRate, e.NewValue);

    private void VolumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) =>
        ExecuteIfEnabled(MainWindowViewModel.SetVolume, e.NewValue);

    /// <summary>Focus coming into a list panel runs that panel's OnFocus command.</summary>
    private void ListPanel_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is not true)
        {
            return;
        }
        ICommand command =
            sender == trancriptionCCsControl ? MainWindowViewModel.OnFocusAssociates
            : sender == additionalAuthenticatorsControl ? MainWindowViewModel.OnFocusAuthenticators
            : sender == commentTagsControl ? MainWindowViewModel.OnFocusCommentTags
            : sender == commentsControl ? MainWindowViewModel.OnFocusComments
            : sender == discreteDataControl ? MainWindowViewModel.OnFocusDiscreteData
            : null;
        ExecuteIfEnabled(command, null);
    }

    /// <summary>Leaving the rating notes box writes the notes (already in the rating) to the job.</summary>
    private void ratingsControl_LostFocus(object sender, RoutedEventArgs e)
    {
        if (e.OriginalSource == ratingsControl.commentsControl)
        {
            ExecuteIfEnabled(MainWindowViewModel.QARatingNotesChanged, null);
        }
    }

    /// <summary>A double click on a rating in the tree adds it, or selects the feedback already given.</summary>
    private void ratingsControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (e.OriginalSource is Visual visual && ratingsControl.treeRatings.IsAncestorOf(visual))
        {
            ExecuteIfEnabled(MainWindowViewModel.AddOrSelectQARating, null);
        }
    }

    private static void ExecuteIfEnabled(ICommand command, object parameter)
    {
        if (command != null && command.CanExecute(parameter))
        {
            command.Execute(parameter);
        }
    }
}
