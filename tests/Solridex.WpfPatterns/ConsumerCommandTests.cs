/*
 * Tests the producer and consumer command helpers. A command can execute only while every producer
 * it depends on has a product, and executing it passes those products to the consumer. The tests
 * fill and empty containers by hand and expect derived producers (filtered, child property, list
 * position) to update as their sources change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Solridex.WpfPatterns.Commands;
using Xunit;

namespace Solridex.Tests.WpfPatterns;

public class ConsumerCommandTests
{
    /// <summary>
    /// Raises PropertyChanged on every set, even when the value is unchanged, so the child
    /// producers watching Name or Numbers are told about it.
    /// </summary>
    class Item : INotifyPropertyChanged
    {
        string name;
        ObservableCollection<int> numbers = new();
        public string Name { get => name; set { name = value; PropertyChanged?.Invoke(this, new(nameof(Name))); } }
        public ObservableCollection<int> Numbers { get => numbers; set { numbers = value; PropertyChanged?.Invoke(this, new(nameof(Numbers))); } }
        public event PropertyChangedEventHandler PropertyChanged;
    }

    [Fact]
    public void Command_follows_producer_and_runs_consumer_with_product()
    {
        var container = new Container<string>();
        var consumed = new List<string>();
        var command = CommandFactory.CreateConsumerCommand(container, consumed.Add);
        int changes = 0;
        command.CanExecuteChanged += (_, _) => changes++;

        Assert.False(command.CanExecute(null));
        // Executing while nothing is produced must do nothing, which is why consumed ends up
        // holding only b.
        command.Execute(null);
        container.Fill("a");
        // Filling again replaces the product. The event count ends at 2: one event for the first
        // fill and one for Empty, while refilling an already filled container raises nothing.
        container.Fill("b");
        Assert.True(command.CanExecute(null));
        command.Execute(null);
        container.Empty();
        command.Execute(null);

        Assert.False(command.CanExecute(null));
        Assert.Equal(new[] { "b" }, consumed);
        Assert.Equal(2, changes);
    }

    [Fact]
    public void Composite_command_needs_every_producer_and_passes_parameter()
    {
        var first = new Container<string>();
        // A constant producer that always holds x.
        var second = "x".ToProducer();
        var consumed = new List<string>();
        var command = CommandFactory.CreateConsumerCommandWithParameter(first, second, (a, b, p) => consumed.Add($"{a}{b}{p}"));

        Assert.False(command.CanExecute(null));
        first.Fill("1");
        // The Execute parameter becomes the consumer's third argument, so the products 1 and x
        // with ! give 1x!.
        command.Execute("!");
        first.Fill("2");
        command.Execute("?");
        first.Empty();

        Assert.False(command.CanExecute(null));
        Assert.Equal(new[] { "1x!", "2x?" }, consumed);
    }

    [Fact]
    public void Filtered_producer_drops_a_value_that_stops_passing()
    {
        var container = new Container<int>();
        var command = CommandFactory.CreateConsumerCommand(container.Filter(i => i > 0), _ => { });

        container.Fill(5);
        Assert.True(command.CanExecute(null));
        // A value that fails the filter empties the filtered producer, even though the container
        // itself is full.
        container.Fill(-1);
        Assert.False(command.CanExecute(null));
    }

    [Fact]
    public void Child_producers_follow_the_current_parent_only()
    {
        var oldItem = new Item { Name = "a" };
        var newItem = new Item { Name = "b" };
        var parent = new Container<Item>();
        parent.Fill(oldItem);
        // The equals producer has a product only while the parent's Name equals a. The collection
        // producer has one only while Numbers is non-empty.
        var equals = parent.ToChildEqualsProducer(nameof(Item.Name), i => i.Name, "a");
        var nonEmpty = parent.ToChildCollectionFilterProducer(nameof(Item.Numbers), i => i.Numbers, n => n.Count > 0);

        Assert.True(equals.HasProduct);
        Assert.False(nonEmpty.HasProduct);
        oldItem.Numbers.Add(1);
        Assert.True(nonEmpty.HasProduct);

        // Once the parent holds a new item, changes on the old item must no longer reach the child
        // producers; the Add of 2 below checks this.
        parent.Fill(newItem);
        Assert.False(equals.HasProduct);
        Assert.False(nonEmpty.HasProduct);
        oldItem.Numbers.Add(2);
        Assert.False(nonEmpty.HasProduct);
        newItem.Name = "a";
        // Replacing the Numbers collection itself is picked up through PropertyChanged, in
        // addition to changes made inside the collection.
        newItem.Numbers = new ObservableCollection<int> { 3 };
        Assert.Equal("a", equals.Product);
        Assert.True(nonEmpty.HasProduct);
    }

    [Fact]
    public void Position_follows_list_changes()
    {
        var list = new ObservableCollection<string> { "a" };
        // Index is -1 while b is missing, and Count follows the length of the list.
        var position = list.ToProducer().PositionOf("b".ToProducer());

        Assert.Equal((-1, 1), (position.Product.Index, position.Product.Count));
        list.Add("b");
        Assert.Equal((1, 2), (position.Product.Index, position.Product.Count));
        list.Add("c");
        Assert.Equal((1, 3), (position.Product.Index, position.Product.Count));
    }
}
