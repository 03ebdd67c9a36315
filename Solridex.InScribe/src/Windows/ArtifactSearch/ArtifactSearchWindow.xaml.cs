/*
 * Builds the artifact search window's controls at run time from a SearchingConfiguration. Editable
 * criteria become labelled text boxes or date pickers, laid out as two label/control column pairs,
 * and their criterion view models are appended to the ArtifactSearchViewModel. Read-only criteria
 * show values pulled from the job, and result columns bind to each row's FieldValues by field tag.
 * The window reaches its view model's commands (SearchCommand, ApplyResult, ToggleChecked) only by
 * binding by name against its DataContext, so DataContext should be set before the search
 * configuration is applied. IncludeCheckBoxes must run after ApplySearchConfiguration, because
 * building the result columns clears every column in the grid.
 */
using Solridex.InScribe.ClipboardManagement;
using Solridex.InScribe.Controls;
using Solridex.InScribe.Extensions;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.ValueConverters;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Main;
using Solridex.InScribe.Windows.Visitors;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Solridex.WpfPatterns;
using Solridex.WpfPatterns.AttachedProperties;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
    public partial class ArtifactSearchWindow : Window, IComponentConnector
    {
        public ArtifactSearchWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// With no target label the title is just "Search"; a target labelled, say, "Case" gives
        /// "Case Search". The three sections are then built in turn.
        /// </summary>
        public void ApplySearchConfiguration(ArtifactSearchViewModel viewModel, Job job, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            // Override the title bar text.
            string target = Main.MainWindow.GetSearchTargetLabel(searchConfiguration.Target, clientLabels, localizedStrings, false);
            if (target == null)
                this.Title = "Search";
            else
                this.Title = string.Format("{0} Search", target);

            // Populate the sections.
            this.PopulateCriteriaControls(viewModel, searchConfiguration, clientLabels, localizedStrings);
            this.PopulateReadOnlyCriteriaControls(viewModel, job, searchConfiguration, clientLabels, localizedStrings);
            this.PopulateDataGridColumns(viewModel, searchConfiguration, clientLabels, localizedStrings);
        }

        /// <summary>
        /// If Criteria is null, this returns before clearing anything, so the grid keeps whatever
        /// it held before.
        /// </summary>
        private void PopulateCriteriaControls(ArtifactSearchViewModel viewModel, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
		{
			if (searchConfiguration.Criteria == null)
				return;

			InScribeLabelFieldVisitor labelFieldVisitor = new InScribeLabelFieldVisitor(clientLabels, localizedStrings);

			// Children, rows and columns are all cleared, so the grid holds only the controls
			// built below.
			this.gridCriteriaControls.Children.Clear();
			this.gridCriteriaControls.RowDefinitions.Clear();
			this.gridCriteriaControls.ColumnDefinitions.Clear();

			// The four columns are two label/control pairs: labels size to their content and the
			// two control columns share the leftover width equally.
			this.gridCriteriaControls.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
			this.gridCriteriaControls.ColumnDefinitions.Add(new() { Width = new GridLength(1.0, GridUnitType.Star) });
			this.gridCriteriaControls.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
			this.gridCriteriaControls.ColumnDefinitions.Add(new() { Width = new GridLength(1.0, GridUnitType.Star) });


			int col = 0;
			int row = 0;
			// Integer division rounds down, so adding 1 first gives the ceiling. For example, 5
			// criteria give (5+1)/2 = 3 rows, 4 give 2, and 0 give 0.
			int midPointRow = (searchConfiguration.Criteria.Count + 1) / 2; // Divide by 2 and get the ceiling.


            // One auto-height row is added for each row of the first pair; the second pair reuses
            // the same rows and never needs more of them.
            foreach (int _ in Enumerable.Range(0, midPointRow))
            {
                this.gridCriteriaControls.RowDefinitions.Add(new() { Height = new GridLength(0, GridUnitType.Auto) });
            }

			TagFieldVisitor tagFieldVisitor = new TagFieldVisitor();

			foreach (Criterion criterion in searchConfiguration.Criteria)
			{
				// The field's visitor produces the label text and is given the configured
				// criterion label as its input.
				string fieldLabel = criterion.Field.ApplyVisitor(labelFieldVisitor, criterion.Label);

				Label uiLabel = new()
				{
					Content = fieldLabel,
					Padding = new Thickness(5.0, 5.0, 5.0, 0.0),
					VerticalAlignment = VerticalAlignment.Top,
					VerticalContentAlignment = VerticalAlignment.Top,
					HorizontalAlignment = HorizontalAlignment.Right
				};

				UIElement criterionUiControl;
				ArtifactSearchCriterionViewModel criterionViewModel;

				switch (criterion.Type)
				{
					// A text criterion binds TextBox.Text to the view model's Value on every
					// keystroke rather than on lost focus, so validity and the search always see
					// the current text.
					case FieldDataType.Text:
						TextBox textBox = new() { Padding = new Thickness(3.0) };
                        textBox.Margin = new Thickness(0.0, 5.0, 0.0, 0.0);
                        ArtifactSearchTextCriterionViewModel textCriterionViewModel = new(criterion.Field);
						textBox.DataContext = textCriterionViewModel;

						Binding textValueBinding = new("Value") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
						BindingOperations.SetBinding(textBox, TextBox.TextProperty, textValueBinding);

						// Validity is recomputed on any property change of the view model: a text
						// criterion is valid only when its Value is non-empty.
						textCriterionViewModel.PropertyChanged += (a, b) =>
							{
								textCriterionViewModel.IsValid = !string.IsNullOrEmpty(textCriterionViewModel.Value);
							};

						// Enter runs the search, as in a date criterion.
						textBox.PreviewKeyUp += (sender, keyEventArgs) => this.SearchOnEnter(keyEventArgs);

						criterionViewModel = textCriterionViewModel;
						criterionUiControl = textBox;
						break;

					// A date criterion binds SelectedDate to Value in the same way; it is valid
					// only when a date is chosen.
					case FieldDataType.Date:
						CustomDatePicker datePicker = new() { Margin = new Thickness(0.0, 5.0, 0.0, 0.0) };
						ArtifactSearchDateCriterionViewModel dateCriterionViewModel = new(criterion.Field);
						datePicker.DataContext = dateCriterionViewModel;

						Binding dateValueBinding = new("Value") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
						BindingOperations.SetBinding(datePicker, DatePicker.SelectedDateProperty, dateValueBinding);

						// The search command is resolved once, from the DataContext at the time
						// this control is built, and that same instance is used by every later
						// Enter press.
						Binding searchCommandBinding = new("SearchCommand") { Source = this.DataContext };
						ICommand searchCommand = searchCommandBinding.GetValue<ICommand>();

						datePicker.PreviewKeyUp += (sender, keyEventArgs) =>
						{
							if (keyEventArgs.Key == Key.Enter && searchCommand.CanExecute(null))
							{
								searchCommand.Execute(null);
							}
						};

						dateCriterionViewModel.PropertyChanged += (a, b) =>
							{
								dateCriterionViewModel.IsValid = dateCriterionViewModel.Value != null;
							};

						criterionViewModel = dateCriterionViewModel;
						criterionUiControl = datePicker;
						break;

					default:
						// Any criterion type other than Text or Date stops the whole build with an
						// exception naming the type.
						throw new InvalidOperationException("Unsupported search configuration field type: " + criterion.Type);
				}


				// The automation ID is the field's tag with "CriteriaControl" appended, for
				// example "NameCriteriaControl".
				string fieldText = criterion.Field.ApplyVisitor(tagFieldVisitor);
				AutomationProperties.SetAutomationId(criterionUiControl, fieldText + "CriteriaControl");

				// Criterion view models are appended in configuration order, so their order
				// matches the on-screen order, down the left pair and then down the right pair.
				viewModel.Criteria.Add(criterionViewModel);

				// Once the first pair's rows are filled, placement moves to the second pair and
				// starts again at the top. With 5 criteria, the fourth criterion goes to column 2,
				// row 0, and the fifth to column 2, row 1.
				if (row >= midPointRow)
				{
					col += 2;
					row = 0;
				}

				Grid.SetRow(uiLabel, row);
				Grid.SetColumn(uiLabel, col);

				Grid.SetRow(criterionUiControl, row);
				Grid.SetColumn(criterionUiControl, 1 + col);

				row++;

				this.gridCriteriaControls.Children.Add(uiLabel);
				this.gridCriteriaControls.Children.Add(criterionUiControl);
			}

			// Clipboard events are registered only after every control has been added, so they
			// reach all of the new children.
			ClipboardManager.RegisterClipboardEvents(this.gridCriteriaControls);
		}

        /// <summary>
        /// Runs the view model's search on Enter when the search can run.
        /// </summary>
        private void SearchOnEnter(KeyEventArgs keyEventArgs)
        {
            // The command is looked up on each key press, so a DataContext set after the controls
            // were built is still used. A missing command simply does nothing.
            ICommand searchCommand = new Binding("SearchCommand") { Source = this.DataContext }.GetValue<ICommand>();
            if (keyEventArgs.Key == Key.Enter && searchCommand != null && searchCommand.CanExecute(null))
            {
                searchCommand.Execute(null);
            }
        }

        /// <summary>
        /// Read-only criteria are laid out horizontally: each criterion takes one column, with its
        /// label in row 0 and its value in row 1. A null ReadOnlyCriteria leaves the grid
        /// untouched.
        /// </summary>
        private void PopulateReadOnlyCriteriaControls(ArtifactSearchViewModel viewModel, Job job, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            if (searchConfiguration.ReadOnlyCriteria == null)
                return;

            InScribeLabelFieldVisitor labelFieldVisitor = new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            // This visitor reads each field's current value out of the given job as a string.
            PullReadOnlyStringFieldVisitor pullRawValueFieldVisitor = new PullReadOnlyStringFieldVisitor(job);

            this.gridReadOnlyCriteriaControls.Children.Clear();
            this.gridReadOnlyCriteriaControls.RowDefinitions.Clear();
            this.gridReadOnlyCriteriaControls.ColumnDefinitions.Clear();

            // Exactly two rows are created: one for the labels and one for the values.
            this.gridReadOnlyCriteriaControls.RowDefinitions.Add(new() { Height = GridLength.Auto });
            this.gridReadOnlyCriteriaControls.RowDefinitions.Add(new() { Height = GridLength.Auto });


            int col = 0;

            foreach (Criterion criterion in searchConfiguration.ReadOnlyCriteria)
            {
                string fieldLabel = criterion.Field.ApplyVisitor(labelFieldVisitor, criterion.Label);

                Label uiLabel = new()
                {
                    Content = fieldLabel,
                    Padding = new Thickness(5.0, 5.0, 5.0, 0.0),
                    VerticalAlignment = VerticalAlignment.Top,
                    VerticalContentAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                UIElement criterionUiControl;

                switch (criterion.Type)
                {
                    // Every criterion type, Text or not, is shown as a read-only text box holding
                    // the value pulled from the job.
                    case FieldDataType.Text:
                    default:
                        TextBox textBox = new() 
                        { 
                            Padding = new Thickness(3.0),
                            Margin = new Thickness(5.0, 5.0, 5.0, 0.0),
                            IsReadOnly = true,
                            Text = criterion.Field.ApplyVisitor(pullRawValueFieldVisitor)
                        };
                        criterionUiControl = textBox;

                        this.gridReadOnlyCriteriaControls.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
                        Grid.SetColumn(uiLabel, col);
                        Grid.SetRow(uiLabel, 0);

                        this.gridReadOnlyCriteriaControls.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
                        Grid.SetColumn(textBox, col);
                        Grid.SetRow(textBox, 1);

                        break;
                }

                // Each criterion moves one column to the right, so the label and its value line up
                // vertically.
                col++;

                this.gridReadOnlyCriteriaControls.Children.Add(uiLabel);
                this.gridReadOnlyCriteriaControls.Children.Add(criterionUiControl);
            }

            ClipboardManager.RegisterClipboardEvents(this.gridReadOnlyCriteriaControls);
        }

        /// <summary>
        /// Unlike the criteria sections, there is no null check here, so Columns must be non-null.
        /// All existing columns are removed before the new ones are added.
        /// </summary>
        private void PopulateDataGridColumns(ArtifactSearchViewModel viewModel, SearchingConfiguration searchConfiguration, ClientLabelsViewModel clientLabels, LocalizedStrings localizedStrings)
        {
            this.dataGrid.Columns.Clear();

            InScribeLabelFieldVisitor labelFieldVisitor = new InScribeLabelFieldVisitor(clientLabels, localizedStrings);
            TagFieldVisitor tagFieldVisitor = new TagFieldVisitor();

            foreach (Column column in searchConfiguration.Columns)
            {
                DataGridTextColumn gridColumn = new()
                {
                    IsReadOnly = true
                };

                string fieldName = column.Field.ApplyVisitor(tagFieldVisitor);
                // The binding path indexes each result row's FieldValues by field tag; for
                // example, the tag "Name" gives "FieldValues[Name]".
                string fieldBindingValue = string.Format("FieldValues[{0}]", fieldName);
                
                Binding binding = new(fieldBindingValue);

                // Date and Moment values pass through string converters for display; every other
                // type binds its raw value.
                switch (column.Type)
                {
                    case FieldDataType.Date:
                        binding.Converter = new DateTimeStringValueConverter();
                        break;

                    case FieldDataType.Moment:
                        binding.Converter = new DateTimeOffsetStringValueConverter();
                        break;
                }

                gridColumn.Binding = binding;
                gridColumn.Header = column.Field.ApplyVisitor(labelFieldVisitor, column.Label);
                // The binding path is also stored on the column through the Tag attached property,
                // so that the column can be identified later by that path.
                Solridex.WpfPatterns.AttachedProperties.Tag.SetText(gridColumn, fieldBindingValue);

                this.dataGrid.Columns.Add(gridColumn);
            }
        }

        /// <summary>
        /// With check boxes, rows gain a leading check column and Space toggles them; without them,
        /// a double-click applies the result. The two behaviours are never set up in the same call.
        /// A row style is created if there is none, so setters can be added to it.
        /// </summary>
        public void IncludeCheckBoxes(bool includeCheckboxes)
        {
            Style rowStyle = this.dataGrid.RowStyle;
            if (rowStyle == null)
            {
                rowStyle = new Style(typeof(DataGridRow));
                this.dataGrid.RowStyle = rowStyle;
            }

            if (includeCheckboxes)
            {
                FrameworkElementFactory checkBoxFactory = new(typeof(CheckBox));
                // The check box binds two-way to the row item's IsChecked and updates at once. It
                // is not focusable, so keyboard focus stays on the row and Space reaches the row's
                // key binding.
                checkBoxFactory.SetValue(ToggleButton.IsCheckedProperty, new Binding("IsChecked") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                checkBoxFactory.SetValue(UIElement.FocusableProperty, false);

                ItemContainerTemplate checkBoxTemplate = new() { VisualTree = checkBoxFactory };

                DataGridTemplateColumn checkBoxColumn = new()
                {
                    IsReadOnly = true,
                    CanUserReorder = false,
                    CanUserResize = false,
                    CanUserSort = false,
                    CellTemplate = checkBoxTemplate
                };

                // Inserting at index 0 puts the check column before every configured result
                // column.
                this.dataGrid.Columns.Insert(0, checkBoxColumn);
                // Rows are created as needed, so the Space key binding is attached as each row
                // loads rather than once here.
                this.dataGrid.RowStyle.Setters.Add(new EventSetter(FrameworkElement.LoadedEvent, new RoutedEventHandler(this.DataGridRow_Loaded)));
                return;
            }

            this.dataGrid.RowStyle.Setters.Add(new EventSetter(Control.MouseDoubleClickEvent, new MouseButtonEventHandler(this.DataGridRow_MouseDoubleClick)));
        }

        public void RestoreDataGridSettings(DataGridSettings dataGridSettings)
        {
            this.dataGrid.RestoreDataGridSettings(dataGridSettings);
        }

		public void StoreDataGridSettings(DataGridSettings dataGridSettings)
		{
			this.dataGrid.StoreDataGridSettings(dataGridSettings);
		}

        /// <summary>
        /// Each loaded row gets a Space key binding to the view model's ToggleChecked command,
        /// resolved from the window's DataContext.
        /// </summary>
        private void DataGridRow_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;
            if (row == null)
                return;

            KeyBinding toggleKeyBinding = new() { Key = Key.Space };
            BindingOperations.SetBinding(toggleKeyBinding, InputBinding.CommandProperty, new Binding("ToggleChecked") { Source = this.DataContext });
            row.InputBindings.Add(toggleKeyBinding);
        }

        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Double-clicking a row runs ApplyResult only when it exists and can execute; any
                // exception it throws is caught here and not passed on.
                ICommand applyResultCommand = new Binding("ApplyResult") { Source = this.DataContext }.GetValue<ICommand>();
                if (applyResultCommand != null && applyResultCommand.CanExecute(null))
                {
                    applyResultCommand.Execute(null);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Focus goes to the selected result when there is one, and otherwise to the grid's first
        /// item.
        /// </summary>
        public async Task SetFocusToSearchResultsAsync(ArtifactSearchViewModel viewModel)
        {
            if (viewModel.SelectedResult != null)
                await this.dataGrid.SetFocusToItemAsync(viewModel.SelectedResult);
            else
                await this.dataGrid.SetFocusToFirstItemAsync();
        }

        public async Task SetDefaultFocusAsync(ArtifactSearchViewModel viewModel)
        {
            // With no results, or a null result list, focus goes to the first focusable visual
            // child of the criteria grid; if there is none, focus is left unchanged.
            if (viewModel.Results == null || viewModel.Results.Count == 0)
            {
                List<UIElement> criteriaElements = this.gridCriteriaControls.GetVisualChildrenOfType<UIElement>();
                if (criteriaElements == null)
                    return;

                UIElement firstFocusable = criteriaElements.FirstOrDefault(element => element.Focusable);
                if (firstFocusable == null)
                    return;

                firstFocusable.Focus();
            }
            else
            {
                await this.SetFocusToSearchResultsAsync(viewModel);
            }
        }
	}
}
