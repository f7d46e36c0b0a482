/*
 * Builds a Window1 on a separate STA thread and checks that its Grid holds a single MyVisualHost
 * with two visual children.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace DrawingInWPF.Tests
{
    public class Window1Tests
    {
        [Fact]
        public void Window1HostsMyVisualHostWithBackgroundAndPolygon()
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    Window1 window = new Window1();
                    Grid grid = (Grid)window.Content;

                    Assert.Single(grid.Children);
                    MyVisualHost host = Assert.IsType<MyVisualHost>(grid.Children[0]);
                    Assert.Equal(2, VisualTreeHelper.GetChildrenCount(host));
                }
                catch (Exception e)
                {
                    // Assertion failures on the worker thread would not fail the test, so they are
                    // stored and checked after Join.
                    error = e;
                }
            });
            // WPF controls need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            Assert.Null(error);
        }
    }
}
