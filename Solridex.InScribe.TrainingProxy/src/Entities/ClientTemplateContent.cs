/*
 * Carries a template's content text and media type, its Id and a separate content URL.
 */
namespace Solridex.InScribe.TrainingProxy.Entities;

public class ClientTemplateContent
{
    public Uri? Id { get; set; }

    public string? Content { get; set; }
    public string? MediaType { get; set; }

    public Uri? TemplateContentURL { get; set; }
}
