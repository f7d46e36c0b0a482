/*
 * Hosts a small vector drawing in a WPF element and lets the mouse pan it by dragging and zoom it
 * with the wheel. The constructor builds DrawingVisuals into a VisualCollection, and WPF reaches
 * them through the VisualChildrenCount and GetVisualChild overrides. The polygon's geometry is
 * given the ZoomPan's TransformGroup, so the mouse handlers only change ZoomPan state and the
 * polygon moves without being redrawn. The white background rectangle is drawn without that
 * transform and stays fixed in element coordinates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;

namespace DrawingInWPF
{
    public class MyVisualHost : FrameworkElement
    {
        /// <summary>
        /// Owns the drawn children; it is created with this element as parent so that added visuals
        /// join its visual tree.
        /// </summary>
        private VisualCollection m_VisualChildren;
        /// <summary>
        /// Last cursor position in element coordinates, which MouseMove uses to turn positions into
        /// pan deltas.
        /// </summary>
        private Point m_LastMousePoint;
        /// <summary>
        /// Holds the drawing-to-screen mapping that the polygon geometry shares.
        /// </summary>
        private ZoomPan m_ZoomPan = new ZoomPan();

        // 平移标志
        private bool m_Panning = false;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MyVisualHost()
        {
            // 实例化一个可视化对象集合,并添加矩形和多边形以显示
            m_VisualChildren = new VisualCollection(this);

            // 创建两个画笔，以供后续添加图形时使用
            Pen redPen = new Pen(Brushes.Red, 3);
            Pen whitePen = new Pen(Brushes.White, 3);

            // Polygon vertices are in drawing coordinates with Y pointing up, which is why they
            // are negative here; ZoomPan's negative Y scale flips them onto the screen.
            Point startPolygonPoint = new Point { X = 50, Y = -100 };
            Point otherPoint = new Point { X = 170, Y = -50 };
            Point otherPoint2 = new Point { X = 400, Y = -200 };
            Point otherPoint3 = new Point { X = 200, Y = -10 };
            // Repeats the start point so the last segment returns to it explicitly, even though
            // the figure is also closed.
            Point lastPointPolygon = new Point() { X = 50, Y = -100 };
            List<Point> otherPoints = new List<Point>(4)
            {
                otherPoint,
                otherPoint2,
                otherPoint3,
                lastPointPolygon,
            };

            // The display size must be set before ZoomAll, because UpdateTransform centres the
            // view on Width/2 and Height/2.
            m_ZoomPan.Width = 500;
            m_ZoomPan.Height = 300;

            // Added first so it sits behind the polygon; because it is filled and spans the work
            // area, it also gives hit testing a surface for the mouse events across the element.
            System.Windows.Media.DrawingVisual dVisualRectangle = CreateDrawingVisualRectangle(whitePen,
                                                                                               new Point { X = 0, Y = 0 },
                                                                                               new Point
                                                                                               {
                                                                                                   X = SystemParameters.WorkArea.Width,
                                                                                                   Y = SystemParameters.WorkArea.Height,
                                                                                               });
            m_VisualChildren.Add(dVisualRectangle);
            // The polygon receives the TransformGroup object itself, so later zoom and pan changes
            // to its child transforms show on screen.
            System.Windows.Media.DrawingVisual dVisual = CreateDrawingVisualPolygon(redPen,
                                                                                    startPolygonPoint,
                                                                                    otherPoints,
                                                                                    m_ZoomPan.Transform);
            m_VisualChildren.Add(dVisual);

            // 添加事件处理程序以响应鼠标左键按下、
            // 鼠标左键弹起、鼠标滚轮和鼠标移动
            this.MouseLeftButtonDown += MyVisualHost_MouseLeftButtonDown;
            this.MouseLeftButtonUp += MyVisualHost_MouseLeftButtonUp;
            this.MouseWheel += MyVisualHost_MouseWheel;
            this.MouseMove += MyVisualHost_MouseMove;

            // 计算全图显示比例
            double xMax = 400;
            // These bounds are the polygon's extent, x from 50 to 400 and y from -200 to -10; yMax
            // holds the smaller value, but Math.Abs keeps the height positive.
            double xMin = 50;
            double yMin = -10;
            double yMax = -200;

            double centerX = (xMax + xMin) / 2.0;
            double centerY = (yMin + yMax) / 2.0;
            double w = Math.Abs(xMax - xMin);
            double h = Math.Abs(yMin - yMax);
            double xscale = m_ZoomPan.Width / w;
            double yscale = m_ZoomPan.Height / h;
            // Taking the smaller scale fits both dimensions: the box is 350 by 190 with centre
            // (225, -105), giving 500/350 ≈ 1.43 and 300/190 ≈ 1.58, so the zoom becomes about
            // 1.43 and the polygon fills the 500-pixel width.
            double scale = xscale < yscale ? xscale : yscale;
            m_ZoomPan.ZoomAll(centerX, centerY, scale);
        }

        // 鼠标左键按下事件处理程序
        private void MyVisualHost_MouseLeftButtonDown(object sender,
                                                      MouseEventArgs e)
        {
            // Starts a drag, and the recorded point becomes the base for the first pan delta.
            m_Panning = true;
            m_LastMousePoint = e.GetPosition(this);
            // Capturing the mouse keeps MouseMove and MouseLeftButtonUp arriving even when the
            // cursor leaves the element during a drag.
            CaptureMouse();
        }

        // 鼠标左键弹起事件处理程序
        private void MyVisualHost_MouseLeftButtonUp(object sender,
                                                    MouseEventArgs e)
        {
            // Ends the drag and releases the capture taken on button down.
            m_Panning = false;
            ReleaseMouseCapture();
        }

        // 鼠标移动事件处理程序
        private void MyVisualHost_MouseMove(object sender,
                                            MouseEventArgs e)
        {
            Point currMousePoint = e.GetPosition(this);
            // Deltas are in screen pixels, and ZoomPan converts them to drawing units.
            if (m_Panning)
            {
                m_ZoomPan.Pan(currMousePoint.X - m_LastMousePoint.X,
                              currMousePoint.Y - m_LastMousePoint.Y);
            }
            // Updated on every move, dragging or not, so a pan never starts from a stale position.
            m_LastMousePoint = currMousePoint;
        }

        // 鼠标滚轮事件处理程序
        private void MyVisualHost_MouseWheel(object sender,
                                             MouseWheelEventArgs e)
        {
            // Each notch zooms by a fixed 1.2 step about the view centre rather than the cursor,
            // and a zero delta counts as zoom out.
            if (e.Delta > 0)
                m_ZoomPan.ZoomIn();
            else
                m_ZoomPan.ZoomOut();
        }

        /// <summary>
        /// WPF asks these two overrides for the children when it renders and hit tests, so the
        /// visuals in the collection appear only through them.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return m_VisualChildren.Count;
            }
        }

        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            // Rejects an index outside the collection's bounds instead of letting the collection
            // indexer fail.
            if (index < 0 || index >= m_VisualChildren.Count)
            {
                throw new System.ArgumentOutOfRangeException();
            }
            return m_VisualChildren[index];
        }

        // 创建一个带有直线的可绘图的DrawingVisual
        private System.Windows.Media.DrawingVisual CreateDrawingVisualLine(System.Windows.Media.Pen pen,
                                                                           System.Windows.Point startPt,
                                                                           System.Windows.Point endPt)
        {
            System.Windows.Media.DrawingVisual dVisual = new System.Windows.Media.DrawingVisual();

            // Drawing happens between RenderOpen and Close, and the content is stored in the
            // visual only once the context is closed.
            System.Windows.Media.DrawingContext dContext = dVisual.RenderOpen();
            System.Windows.Media.LineGeometry lineGeo = new System.Windows.Media.LineGeometry(startPt, endPt);
            // A null brush draws only the stroke, with no fill.
            dContext.DrawGeometry(null, pen, lineGeo);
            dContext.Close();

            return dVisual;
        }

        // 创建一个带有矩形的可绘图的DrawingVisual
        private System.Windows.Media.DrawingVisual CreateDrawingVisualRectangle(System.Windows.Media.Pen pen,
                                                                                System.Windows.Point startPt,
                                                                                System.Windows.Point endPt)
        {
            System.Windows.Media.DrawingVisual dVisual = new System.Windows.Media.DrawingVisual();

            System.Windows.Media.DrawingContext dContext = dVisual.RenderOpen();
            System.Windows.Media.RectangleGeometry rectGeo = new System.Windows.Media.RectangleGeometry(new Rect(startPt, endPt));
            // The pen's own brush also serves as the fill, so the shape is a solid block of the
            // pen colour.
            dContext.DrawGeometry(pen.Brush, pen, rectGeo);
            dContext.Close();

            return dVisual;
        }

        // 创建一个带有圆的可绘图的DrawingVisualP，注：圆心坐标和半径为图形坐标
        private System.Windows.Media.DrawingVisual CreateDrawingVisualEllipse(System.Windows.Media.Pen pen,
                                                                              System.Windows.Point center,
                                                                              double radiusX,
                                                                              double radiusY)
        {
            System.Windows.Media.DrawingVisual dVisual = new System.Windows.Media.DrawingVisual();

            System.Windows.Media.DrawingContext dContext = dVisual.RenderOpen();
            System.Windows.Media.EllipseGeometry ellipseGeo = new System.Windows.Media.EllipseGeometry(center, radiusX, radiusY);
            // Like the rectangle, the ellipse is filled and outlined with the pen's brush.
            dContext.DrawGeometry(pen.Brush, pen, ellipseGeo);
            dContext.Close();

            return dVisual;
        }

        // 创建一个带有多边形的可绘图的DrawingVisual
        private System.Windows.Media.DrawingVisual CreateDrawingVisualPolygon(System.Windows.Media.Pen pen,
                                                                              System.Windows.Point startPoint,
                                                                              List<System.Windows.Point> otherPoints,
                                                                              Transform transform)
        {
            System.Windows.Media.DrawingVisual dVisual = new System.Windows.Media.DrawingVisual();

            System.Windows.Media.DrawingContext dContext = dVisual.RenderOpen();
            StreamGeometry streamGeo = new StreamGeometry();
            StreamGeometryContext sgContext = streamGeo.Open();
            // isFilled and isClosed are both true, so the figure ends with a segment back to the
            // start point.
            sgContext.BeginFigure(startPoint, true, true); // 开始绘制每个几何形状的第一段
            foreach (Point otherPoint in otherPoints)
            {
                // Each vertex adds a stroked straight segment with no smooth join.
                sgContext.LineTo(otherPoint, true, false);
            }
            // The geometry context must be closed before the geometry is drawn.
            sgContext.Close();
            // The transform is set on the geometry rather than on the visual, so it moves the
            // outline while the pen keeps its 3-unit width at every zoom.
            streamGeo.Transform = transform;
            dContext.DrawGeometry(null, pen, streamGeo);
            dContext.Close();

            return dVisual;
        }
    }
}
