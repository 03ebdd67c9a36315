/*
 * Finds the display text for a selected Uri by matching it against the Id of the items in a bound
 * collection. The first bound value is the Uri and the second is the collection. The collection's
 * element type decides which property is returned: DisplayName, Name or Title. The conversion
 * works in one direction only.
 */
using Solridex.InScribe.ViewModels;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Solridex.InScribe.ValueConverters
{
    public class UriToDisplayNameConverter : IMultiValueConverter
    {
        object IMultiValueConverter.Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            string? selectedValue = null;
            // With fewer than two bound values, the converter returns null.
            if (values == null || values.Count() < 2)
            {
                return null;
            }

            // A first value that isn't a Uri becomes null here.
            System.Uri? selectedURIValue = values[0] as System.Uri;
            object itemsCollection = values[1];

            if (itemsCollection is ObservableCollection<AuthorViewModel> authors && authors.Count > 0)
            {
                // SingleOrDefault gives null when nothing matches and throws when more than one
                // item has the same Id.
                selectedValue = authors.Where(x => x.Id == selectedURIValue).SingleOrDefault()?.DisplayName;
            }
            else if (itemsCollection is ObservableCollection<LocationViewModel> locations && locations.Count > 0)
            {
                selectedValue = locations.Where(x => x.Id == selectedURIValue).SingleOrDefault()?.Name;
            }
            else if (itemsCollection is ObservableCollection<DocumentTypeViewModel> documentTypes && documentTypes.Count > 0)
            {
                selectedValue = documentTypes.Where(x => x.Id == selectedURIValue).SingleOrDefault()?.Title;
            }
            else if (itemsCollection is ObservableCollection<PatientLetterViewModel> patientletterReferences && patientletterReferences.Count > 0)
            {
                selectedValue = patientletterReferences.Where(x => x.Id == selectedURIValue).SingleOrDefault()?.Name;
            }
            else
            {
                selectedValue = null;
            }
            return selectedValue;
        }

        /// <summary>
        /// This throws, so the binding must not write back to its sources.
        /// </summary>
        object[] IMultiValueConverter.ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
