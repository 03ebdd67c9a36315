using Solridex.InScribe.ViewModels;
using Xunit;

namespace Solridex.Tests.InScribeWindows;

/// <summary>
/// The modify-account command is enabled from AreInputsValid: names are required, the email is
/// optional but must be one well-formed address when given.
/// </summary>
public class ModifyAccountViewModelTests
{
  [Theory]
  [InlineData("Ann", "Lee", null, true)]
  [InlineData("Ann", "Lee", " ann@example.com ", true)]
  [InlineData("Ann", "Lee", "ann@", false)]
  [InlineData("Ann", "Lee", "ann@example.com, bob@example.com", false)]
  [InlineData(" ", "Lee", "ann@example.com", false)]
  public void AreInputsValid_RequiresNamesAndAWellFormedEmailWhenGiven(string first, string last, string email, bool expected)
  {
    var viewModel = new ModifyAccountViewModel { FirstName = first, LastName = last, Email = email };

    Assert.Equal(expected, viewModel.AreInputsValid());
  }
}
