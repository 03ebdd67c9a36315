using Solridex.InScribe;
using Xunit;

namespace Solridex.Tests.InScribeWindows;

public class NameExtensionsTests
{
    // The author/authenticator display names shown in the job lists.
    [Theory]
    [InlineData(true, "John A Smith, Jr.")]
    [InlineData(false, "Smith, Jr., John A")]
    public void ClinicianNameFollowsTheChosenOrder(bool byFirstName, string expected)
    {
        var name = byFirstName
            ? NameExtensions.GetClinicianFullName("John", "A", "Smith", "Jr.", true)
            : NameExtensions.GetClinicianByLastNameAndFirstName("John", "A", "Smith", "Jr.", true);
        Assert.Equal(expected, name);
    }

    [Fact]
    public void NoFirstOrLastNameGivesNullSoTheFullNameIsUsed()
    {
        Assert.Null(NameExtensions.GetClinicianFullName(null, "A", " ", "MD", false));
    }

    [Theory]
    [InlineData("Ann Lee", "Ann", null, "Lee")]
    [InlineData("Ann Marie Jo Lee, III", "Ann", "Marie Jo", "Lee")]
    [InlineData("Lee", null, null, "Lee")]
    public void PatientFullNameSplitsIntoParts(string fullName, string first, string middle, string last)
    {
        new Solridex.InScribe.Subsystems.Job.Patient { FullName = fullName }.GetNameParts(out var f, out var m, out var l, out _);
        Assert.Equal((first, middle, last), (f, m, l));
    }
}
