/*
 * Verifies ZoomPan's Transform by mapping drawing points to screen points on a 500 by 300 display
 * after each zoom and pan operation.
 */
using System.Windows;
using Xunit;

namespace DrawingInWPF.Tests
{
    public class ZoomPanTests
    {
        // 与MyVisualHost相同的显示区域：500 x 300
        private static ZoomPan CreateZoomPan()
        {
            return new ZoomPan { Width = 500, Height = 300 };
        }

        // 断言图纸坐标(x, y)经变换后位于显示坐标(screenX, screenY)
        private static void AssertAt(ZoomPan zoomPan, double x, double y, double screenX, double screenY)
        {
            Point p = zoomPan.Transform.Value.Transform(new Point(x, y));
            Assert.Equal(screenX, p.X, 9);
            Assert.Equal(screenY, p.Y, 9);
        }

        [Fact]
        public void ZoomAllPutsCenterInMiddleAndFlipsY()
        {
            ZoomPan zoomPan = CreateZoomPan();
            zoomPan.ZoomAll(225, -105, 2);

            AssertAt(zoomPan, 225, -105, 250, 150);
            // At scale 2, moving one unit right and up shifts 2 pixels right and 2 up, so Y falls
            // to 148.
            AssertAt(zoomPan, 226, -104, 252, 148);
        }

        [Fact]
        public void PanMovesDrawingByMouseOffset()
        {
            ZoomPan zoomPan = CreateZoomPan();
            zoomPan.ZoomAll(225, -105, 2);
            zoomPan.Pan(10, 20);

            AssertAt(zoomPan, 225, -105, 260, 170);
        }

        [Fact]
        public void ZoomInAndZoomOutScaleAroundCenter()
        {
            ZoomPan zoomPan = CreateZoomPan();
            zoomPan.ZoomAll(0, 0, 1);

            zoomPan.ZoomIn();
            // ZoomIn scales by 1.2 about the centre; ZoomOut restores 1 pixel per unit.
            AssertAt(zoomPan, 1, 0, 251.2, 150);
            AssertAt(zoomPan, 0, 0, 250, 150);

            zoomPan.ZoomOut();
            AssertAt(zoomPan, 1, 0, 251, 150);
        }

        [Fact]
        public void ZoomToWindowFillsDisplayWithBox()
        {
            ZoomPan zoomPan = CreateZoomPan();
            zoomPan.ZoomAll(0, 0, 1);
            // The box centre (150,125) is drawing point (-100,25) at scale 1; the 100-pixel-wide
            // box fills 500 pixels, so scale 5 puts -50 at 250 + 50 × 5 = 500.
            zoomPan.ZoomToWindow(new Point(100, 100), new Point(200, 150));

            // 框选中心移到显示区中心，框的宽度占满显示区宽度
            AssertAt(zoomPan, -100, 25, 250, 150);
            AssertAt(zoomPan, -50, 25, 500, 150);
        }
    }
}
