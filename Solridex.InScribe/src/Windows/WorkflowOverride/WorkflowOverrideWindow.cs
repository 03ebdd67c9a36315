using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Windows.WorkflowOverride;

/// <summary>
/// Picks the QA level the completed job goes to: the default level, delivery to the client or to
/// outsource QA when allowed, or one of the relationship's QA levels. OK stores the choice in
/// OverrideLevel and marks the view model done; Cancel clears OverrideLevel (no override).
/// </summary>
public class WorkflowOverrideWindow : Window
{
    private readonly ListBox levels = new ListBox { DisplayMemberPath = "Key", Height = 160, Margin = new Thickness(0, 0, 0, 4) };

    public WorkflowOverrideWindow()
    {
        DialogLayout.Fill(this, "Workflow Override",
            DialogLayout.Labeled("Send the transcription to", levels),
            DialogLayout.Buttons(
                DialogLayout.Button("OK", (s, e) =>
                {
                    if (levels.SelectedItem is KeyValuePair<string, Uri> level)
                        WorkflowOverrideViewModel.OverrideLevel = level.Value;
                    WorkflowOverrideViewModel.IsDone = true;
                }, isDefault: true),
                DialogLayout.Button("Cancel", (s, e) => WorkflowOverrideViewModel.OverrideLevel = null, isCancel: true)));
    }

    private WorkflowOverrideViewModel _WorkflowOverrideViewModel;
    public WorkflowOverrideViewModel WorkflowOverrideViewModel
    {
        get => _WorkflowOverrideViewModel;
        set
        {
            _WorkflowOverrideViewModel = value;
            DataContext = value;
            var choices = new List<KeyValuePair<string, Uri>> { new("Default", QALevelStatusUri.Default) };
            if (value.CanDeliverToClient == true)
                choices.Add(new("Deliver to client", QALevelStatusUri.DeliverToClient));
            if (value.CanDeliverToOutsourceQA == true)
                choices.Add(new("Outsource QA", QALevelStatusUri.OutsourceQA));
            for (int level = 1; level <= value.QALevels.GetValueOrDefault(); level++)
            {
                if (QALevelStatusUri.TryGetQALevelStatusUri(level, out var uri))
                    choices.Add(new($"QA level {level}" + (level == value.CurrentLevel ? " (yours)" : ""), uri));
            }
            levels.ItemsSource = choices;
            levels.SelectedItem = choices.Find(i => i.Value == value.OverrideLevel);
        }
    }
}
