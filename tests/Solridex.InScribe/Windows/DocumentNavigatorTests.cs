/*
 * Checks DocumentNavigator on a flat tree. FindNearestNode picks the child timed nearest a
 * dictation position. NavigateToPreviousSignpost then walks back from that child to the previous
 * signpost, or returns null when there is none.
 */
using System;
using Solridex.InScribe.Windows.Main;
using Xunit;

namespace Solridex.Tests.InScribe.Windows
{
    public class DocumentNavigatorTests
    {
        // Insert-and-close of a template: the caret goes to the section title before the paragraph
        // timed nearest the dictation position.
        [Theory]
        [InlineData(9000, 2)]
        [InlineData(6100, 2)]
        public void NearestTimedNodeLeadsToThePreviousSignpost(int dictationMs, int expectedIndex)
        {
            var root = new DocumentTreeNode();
            // The children at indices 0 to 4 are: signpost, 1000 ms, signpost, 6000 ms, 9000 ms.
            // Signposts carry no time.
            foreach (var (signpost, ms) in new (bool, int?)[] { (true, null), (false, 1000), (true, null), (false, 6000), (false, 9000) })
            {
                root.Children.Add(new DocumentTreeNode { Parent = root, IsSignpost = signpost, Time = ms.HasValue ? TimeSpan.FromMilliseconds(ms.Value) : null });
            }

            var nearest = DocumentNavigator.FindNearestNode(root, TimeSpan.FromMilliseconds(dictationMs));

            // At 9000 ms the nearest node is index 4, and at 6100 ms it is index 3 (6000 ms).
            // Either way the walk back passes over the timed nodes and stops at the signpost at
            // index 2.
            Assert.Same(root.Children[expectedIndex], DocumentNavigator.NavigateToPreviousSignpost(nearest, -1));
        }

        [Fact]
        public void NoSignpostBeforeLeavesTheCaret()
        {
            var root = new DocumentTreeNode();
            // The only child is timed and is not a signpost, so the walk back from it finds
            // nothing.
            root.Children.Add(new DocumentTreeNode { Parent = root, Time = TimeSpan.Zero });

            Assert.Null(DocumentNavigator.NavigateToPreviousSignpost(DocumentNavigator.FindNearestNode(root, TimeSpan.Zero), -1));
        }
    }
}
