/*
 * Tests that PropertyChangedFlow follows one named property of whatever value a Source holds.
 * Filling the source reports the current value, each PropertyChanged event for that name reports
 * the new value, and emptying the source calls the stop callback once and stops listening to the
 * old value.
 */
using System.ComponentModel;
using Solridex.DataFlow;
using Solridex.DataFlow.Flows;
using Xunit;

namespace Solridex.Tests.DataFlow;

public class DataFlowTests
{
    /// <summary>
    /// Raises PropertyChanged on every set, even when the value does not change.
    /// </summary>
    private sealed class Model : INotifyPropertyChanged
    {
        private string name;
        public event PropertyChangedEventHandler PropertyChanged;
        public string Name
        {
            get => name;
            set { name = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name))); }
        }
    }

    [Fact]
    public void APropertyFlowReportsEachNewValueAndStopsWithItsSource()
    {
        var source = new Source<Model>();
        var seen = new List<string>();
        var stops = 0;
        using var flow = new PropertyChangedFlow<Model, string>(source, nameof(Model.Name), m => m.Name);
        using var meter = flow.Attach(seen.Add, () => stops++);

        var model = new Model { Name = "first" };
        // Filling reports the name the model already has, so "first" is seen before any change.
        source.Fill(model);
        model.Name = "second";
        source.Empty();
        // This change must not be seen, because the flow has let go of the model's event.
        model.Name = "ignored after the source emptied";

        Assert.Equal(new[] { "first", "second" }, seen);
        Assert.Equal(1, stops);
    }
}
