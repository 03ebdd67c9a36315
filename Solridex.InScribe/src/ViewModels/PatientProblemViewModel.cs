using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels;

/// <summary>
/// A problem-list category of a patient.
/// </summary>
public class PatientProblemViewModel : ObservableViewModel
{
  private Uri _CategoryId;
  public Uri CategoryId { get => _CategoryId; set => Set(ref _CategoryId, value); }
  private string _Name;
  public string Name { get => _Name; set => Set(ref _Name, value); }
  private int? _SortOrder;
  public int? SortOrder { get => _SortOrder; set => Set(ref _SortOrder, value); }
  private Uri _Id;
  /// <summary>The patient's saved section; null until it is created on the server.</summary>
  public Uri Id { get => _Id; set => Set(ref _Id, value); }
  private Uri _ProblemURL;
  public Uri ProblemURL { get => _ProblemURL; set => Set(ref _ProblemURL, value); }

  private string _document = string.Empty;
  /// <summary>The section's content (HTML), as loaded from or saved to the server and edited in the problem list.</summary>
  public string Document { get => _document; set => Set(ref _document, value); }

  /// <summary>Reads the section's content from the stream (UTF-8).</summary>
  public async System.Threading.Tasks.Task LoadDocumentAsync(System.IO.Stream stream)
  {
    using var reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8, detectEncodingFromByteOrderMarks: true, leaveOpen: true);
    Document = await reader.ReadToEndAsync();
  }

  /// <summary>Writes the section's content to the stream (UTF-8, no byte order mark).</summary>
  public async System.Threading.Tasks.Task SaveDocumentAsync(System.IO.Stream stream)
  {
    byte[] bytes = new System.Text.UTF8Encoding(false).GetBytes(_document ?? string.Empty);
    await stream.WriteAsync(bytes, 0, bytes.Length);
  }
}
