/*
 * Describes one lesson by Id, name, topic, optional number, file name and path.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class Lesson
{
    public Uri? Id { get; set; }
    public string? Name { get; set; }
    public string? Topic { get; set; }
    public int? Number { get; set; }
    public string? FileName { get; set; }
    public string? FilePath { get; set; }
}
