using System;
using Solridex.InScribe.ViewModels;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.Windows.ArtifactSearch;

/// <summary>
/// One editable search criterion: its field, whether the entered value may be used (the window
/// keeps IsValid current), and the value as query data.
/// </summary>
public abstract class ArtifactSearchCriterionViewModel : ObservableViewModel
{
  private readonly Field field;

  protected ArtifactSearchCriterionViewModel(Field field)
  {
    this.field = field;
  }

  private bool _IsValid;
  public bool IsValid { get => _IsValid; set => Set(ref _IsValid, value); }

  public Field GetField() => field;

  public abstract IData GetData();
}

public class ArtifactSearchTextCriterionViewModel : ArtifactSearchCriterionViewModel
{
  public ArtifactSearchTextCriterionViewModel(Field field) : base(field) { }

  private string _Value;
  public string Value { get => _Value; set => Set(ref _Value, value); }

  public override IData GetData() => new TextData { Data = Value };
}

public class ArtifactSearchDateCriterionViewModel : ArtifactSearchCriterionViewModel
{
  public ArtifactSearchDateCriterionViewModel(Field field) : base(field) { }

  private DateTime? _Value;
  public DateTime? Value { get => _Value; set => Set(ref _Value, value); }

  public override IData GetData() => new DateData { Data = Value };
}
