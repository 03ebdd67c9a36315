/*
 * A two-way converter between a master list item and a target list item, both typed as plain
 * objects.
 */
namespace Solridex.InScribe
{
    public interface IListItemConverter
    {
        object Convert(object masterListItem);

        object ConvertBack(object targetListItem);
    }
}
