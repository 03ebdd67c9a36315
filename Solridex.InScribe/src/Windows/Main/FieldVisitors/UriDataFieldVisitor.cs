/*
 * Builds the control for the author, document type, location or patient letter header field. In
 * read-only state it returns a text box whose text a converter derives from the job's stored value
 * and the matching list. Otherwise it returns a selection control whose selected value is the
 * chosen item's Id, with items taken from the view model given to the constructor. Patient, visit,
 * order and unknown fields get null, as do header properties outside those four.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Solridex.InScribe.Controls.AutoComplete;
using Solridex.InScribe.ValueConverters;
using Solridex.WpfPatterns.AttachedProperties;

namespace Solridex.InScribe.Windows.Main.FieldVisitors;

public class UriDataFieldVisitor : IFieldVisitor<Control, DemographicControl> 
{
    /// <summary>
    /// Supplies the item lists for the selection controls. Selection and command bindings have no
    /// Source and resolve against the data context instead.
    /// </summary>
    private MainWindowViewModel mainWindowViewModel;
    /// <summary>
    /// Passed to the text box helper for the read-only display.
    /// </summary>
    const int DefaultMaxLength = 0;

    public UriDataFieldVisitor(MainWindowViewModel mainWindowViewModel)
    {
        this.mainWindowViewModel = mainWindowViewModel;
    }

    public Control? Visit(OrderField field, DemographicControl state) => null;
    public Control? Visit(UnknownField field, DemographicControl state) => null;

    /// <summary>
    /// Read-only state picks a display text box, and editable state picks a selection control.
    /// </summary>
    public Control? Visit(HeaderField field, DemographicControl state)
    {
        return state.IsReadOnly
            ? CreateTextBoxElement(field, state)
            : CreateComboBoxElement(field);
    }

    /// <summary>
    /// Pairs each property with a job value path and a list path on the data context. For example,
    /// Location binds CurrentJob.Location and Locations, and UriToDisplayNameConverter turns that
    /// pair into the shown text.
    /// </summary>
    private static Control? CreateTextBoxElement(HeaderField field, DemographicControl state)
    {
        var multiBinding = new MultiBinding
        {
            Converter = new UriToDisplayNameConverter()
        };

        string mainPropertyName = String.Empty;
        string auxiliaryPropertyName = String.Empty;
        
        // Unmapped properties return null before any binding is built.
        switch (field.Property)
        {
            case HeaderFieldProperty.Author:
                mainPropertyName = "CurrentJob.Author";
                auxiliaryPropertyName = "Authors";
                break;
            case HeaderFieldProperty.DocumentType:
                mainPropertyName = "CurrentJob.DocumentType";
                auxiliaryPropertyName = "DocumentTypes";
                break;
            case HeaderFieldProperty.Location:
                mainPropertyName = "CurrentJob.Location";
                auxiliaryPropertyName = "Locations";
                break;
            case HeaderFieldProperty.PatientLetter:
                mainPropertyName = "CurrentJob.PatientLetter";
                auxiliaryPropertyName = "PatientLetters";
                break;
            default:
                return null;
        }
        
        // Whatever its name, this binding holds the job property chosen above. It is added first,
        // so the converter receives the job value before the list.
        var documentTypeBinding = new Binding(mainPropertyName)
        {
            UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
            Mode = BindingMode.TwoWay
        };
        
        var documentTypesBinding = new Binding(auxiliaryPropertyName)
        {
            UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
            Mode = BindingMode.TwoWay
        };
        
        multiBinding.Bindings.Add(documentTypeBinding);
        multiBinding.Bindings.Add(documentTypesBinding);
        
        // On this path state.IsReadOnly is true, because HeaderField only routes here in read-only
        // state.
        return TextBoxControlHelper.CreateControl(multiBinding, state.IsReadOnly, DefaultMaxLength);
    }

    /// <summary>
    /// Each case stores the chosen item's Id into CurrentJob through SelectedValue and shows a
    /// per-list display member. Unmapped properties return null.
    /// </summary>
    private Control? CreateComboBoxElement(HeaderField field)
    {
        Control? control;

        switch (field.Property)
        {
            case HeaderFieldProperty.Author:
                // Author uses the autocomplete combo box. Its item binding names the Authors
                // property on the stored view model, so it follows later change notifications for
                // that property.
                var authorComboBox = new AutoCompleteComboBoxControl
                {
                    SelectedValuePath = "Id",
                    DisplayMemberPath = "DisplayName"
                };

                var authorBinding = new Binding("CurrentJob.Author")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                    Mode = BindingMode.TwoWay
                };
                authorComboBox.SetBinding(AutoCompleteComboBoxControl.SelectedValueProperty, authorBinding);

                var authorsBinding = new Binding("Authors")
                {
                    Source = mainWindowViewModel
                };
                authorComboBox.SetBinding(AutoCompleteComboBoxControl.ItemsSourceProperty, authorsBinding);
                
                // AuthorChanged has no Source, so it resolves against the control's data context
                // rather than the stored view model.
                authorComboBox.SetBinding(AutoCompleteComboBoxControl.SelectionChangedCommandProperty, 
                                          new Binding("AuthorChanged"));
                
                control = authorComboBox;
                break;
            case HeaderFieldProperty.DocumentType:
                // Setting IsSynchronizedWithCurrentItem to false keeps a selection here from
                // moving the current item of the collection view the box is bound to.
                var documentTypeComboBox = new ComboBox
                {
                    SelectedValuePath = "Id",
                    DisplayMemberPath = "Title",
                    IsSynchronizedWithCurrentItem = false
                };

                var documentTypeBinding = new Binding("CurrentJob.DocumentType")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                    Mode = BindingMode.TwoWay
                };
                documentTypeComboBox.SetBinding(ComboBox.SelectedValueProperty,
                                                documentTypeBinding);

                // A binding with a CollectionViewSource as Source and no Path yields that source's
                // View. The view model property is read once, here, so replacing the
                // CollectionViewSource object later is not picked up.
                var documentTypesBinding = new Binding
                {
                    Source = mainWindowViewModel.DocumentTypesCollectionViewSource
                };

                documentTypeComboBox.SetBinding(ItemsControl.ItemsSourceProperty, documentTypesBinding);

                // The commit command and the flags below are attached properties whose behaviour
                // lives in ComboBoxBehaviors; SuppressCommitOnBlur is set explicitly to false.
                documentTypeComboBox.SetBinding(ComboBoxBehaviors.CommitSelectionCommandProperty, 
                                          new Binding("DocumentTypeChanged"));
                
                ComboBoxBehaviors.SetSuppressCommitOnBlur(documentTypeComboBox, false);
                ComboBoxBehaviors.SetEnterKeyMovesFocus(documentTypeComboBox, true);
                ComboBoxBehaviors.SetIsScrollingHackEnabled(documentTypeComboBox, true);
                control = documentTypeComboBox;
                break;
            case HeaderFieldProperty.Location:
                var locationComboBox = new ComboBox
                {
                    SelectedValuePath = "Id",
                    DisplayMemberPath = "Name",
                    IsSynchronizedWithCurrentItem = false
                };

                var locationBinding = new Binding("CurrentJob.Location")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                    Mode = BindingMode.TwoWay
                };
                locationComboBox.SetBinding(ComboBox.SelectedValueProperty, locationBinding);

                // Uses the same Source-without-Path pattern as document types, so the locations
                // view is read once when the control is created.
                var locationsBinding = new Binding()
                {
                    Source = mainWindowViewModel.LocationsCollectionViewSource
                };
                
                locationComboBox.SetBinding(ItemsControl.ItemsSourceProperty, locationsBinding);

                locationComboBox.SetBinding(ComboBoxBehaviors.CommitSelectionCommandProperty, 
                                          new Binding("LocationChanged"));
                
                ComboBoxBehaviors.SetSuppressCommitOnBlur(locationComboBox, false);
                ComboBoxBehaviors.SetEnterKeyMovesFocus(locationComboBox, true);
                ComboBoxBehaviors.SetIsScrollingHackEnabled(locationComboBox, true);
                
                control = locationComboBox;
                break;
            // Unlike document type and location, patient letters get no commit command and no
            // SuppressCommitOnBlur setting.
            case HeaderFieldProperty.PatientLetter:
                var patientLetterComboBox = new ComboBox()
                {
                    SelectedValuePath = "Id",
                    DisplayMemberPath = "Name",
                    IsSynchronizedWithCurrentItem = false
                };

                var patientLetterBinding = new Binding("CurrentJob.PatientLetter")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                    Mode = BindingMode.TwoWay
                };
                patientLetterComboBox.SetBinding(ComboBox.SelectedValueProperty, patientLetterBinding);
                
                var patientLettersBinding = new Binding()
                {
                    Source = mainWindowViewModel.PatientLettersCollectionViewSource
                };

                patientLetterComboBox.SetBinding(ItemsControl.ItemsSourceProperty, patientLettersBinding);
                
                ComboBoxBehaviors.SetEnterKeyMovesFocus(patientLetterComboBox, true);
                ComboBoxBehaviors.SetIsScrollingHackEnabled(patientLetterComboBox, true);

                control = patientLetterComboBox;
                break;
            default:
                return null;
        }

        // Every case that reaches this line has assigned a non-null control, so the margin applies
        // to all three selection control kinds.
        control.Margin = new(1);
        
        return control;
    }

    /// <summary>
    /// Visit and patient fields get no control from this visitor.
    /// </summary>
    public Control? Visit(PatientVisitField field, DemographicControl state) => null;
    public Control? Visit(PatientField field, DemographicControl state) => null;
}
