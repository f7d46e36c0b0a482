/*
 * Maps drawing coordinates, with Y pointing up, to a display area of Width by Height pixels
 * through a TransformGroup that scales about a centre point and then translates. Its state is the
 * centre in drawing coordinates plus a zoom factor. ZoomIn, ZoomOut, Pan, ZoomAll and ZoomToWindow
 * change that state, and each then calls UpdateTransform to rewrite the two child transforms in
 * place. Anything drawn with the Transform object follows those changes, and Width and Height
 * should be set before the first update.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace DrawingInWPF
{
    public class ZoomPan
    {
        /// <summary>
        /// 图形显示区域的宽度
        /// </summary>
        public double Width
        {
            get;
            set;
        }

        /// <summary>
        /// 图形显示区域的高度
        /// </summary>
        public double Height
        {
            get;
            set;
        }

        /// <summary>
        /// 关联的TransformGroup类对象
        /// </summary>
        public TransformGroup Transform
        {
            get
            {
                return m_TransformGroup;
            }
            set
            {
                m_TransformGroup = value;
            }
        }

        // 当前显示倍率
        private double m_ZoomFactor = 1.0;

        // 图形中心点（图纸坐标）
        private System.Windows.Point m_Center = new System.Windows.Point();

        // 平移坐标变换类
        private System.Windows.Media.TranslateTransform m_TranslateTransform = new System.Windows.Media.TranslateTransform();

        // 缩放坐标变换类
        private System.Windows.Media.ScaleTransform m_ScaleTransform = new System.Windows.Media.ScaleTransform();

        // 关联的TransformGroup类对象
        private System.Windows.Media.TransformGroup m_TransformGroup = new TransformGroup();

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ZoomPan()
        {
            // 将坐标变换添加到坐标变换集合中。
            // 注：ScaleTransform和TranslateTransform的顺序不能颠倒。
            this.m_TransformGroup.Children.Add(this.m_ScaleTransform);
            // Children apply in order: the scale about m_Center runs first, then the translation,
            // whose offset is in screen units; swapped, the offset would be scaled as well.
            this.m_TransformGroup.Children.Add(this.m_TranslateTransform);
        }

        /// <summary>
        /// 将图纸上的某点移动到显示区的中心（不改变显示倍率）
        /// </summary>
        private void UpdateTransform()
        {
            // Example after MyVisualHost's fit, with centre (225, -105), factor ≈ 1.43 and size
            // 500 by 300: the translation is (25, 255), so drawing x 400 scales to 475 and lands
            // at 500, x 50 lands at 0, and y -105 lands at 150, the vertical middle.
            m_TranslateTransform.X = Width/2.0 - m_Center.X;
            m_TranslateTransform.Y = Height/2.0 - m_Center.Y;

            // Scaling about the centre leaves m_Center where it is, so the translation alone moves
            // it to (Width/2, Height/2).
            m_ScaleTransform.CenterX = m_Center.X;
            m_ScaleTransform.CenterY = m_Center.Y;
            m_ScaleTransform.ScaleX = m_ZoomFactor;
            // The negative Y factor flips drawing Y, which points up, to screen Y, which points
            // down.
            m_ScaleTransform.ScaleY = -m_ZoomFactor;
        }

        // 放大显示
        public void ZoomIn()
        {
            // Repeated steps compound, so two ZoomIns give 1.44 times, and one ZoomOut undoes one
            // ZoomIn.
            m_ZoomFactor *= 1.2;
            UpdateTransform();
        }

        // 缩小显示
        public void ZoomOut()
        {
            m_ZoomFactor /= 1.2;
            UpdateTransform();
        }

        // 平移显示
        public void Pan(double offsetX, double offsetY)
        {
            // Screen pixels are divided by the zoom to become drawing units: at zoom 2, a 10-pixel
            // drag to the right moves the centre 5 units left, so the drawing follows the cursor;
            // Y is added because the screen Y axis is flipped.
            m_Center.X -= offsetX / m_ZoomFactor;
            m_Center.Y += offsetY / m_ZoomFactor;
            UpdateTransform();
        }

        // 全图显示
        public void ZoomAll(double centerX, double centerY, double zoomfactor)
        {
            m_Center.X = centerX;
            m_Center.Y = centerY;
            m_ZoomFactor = zoomfactor;
            UpdateTransform();
        }

        // 放窗口显示
        public void ZoomToWindow(Point startPoint, Point endPoint)
        {
            // 1.将框选中心移动到显示区中心
            Vector vectorOfScreenCenter = new Vector((startPoint.X + endPoint.X) / 2.0,
                                                     (startPoint.Y + endPoint.Y) / 2.0);
            // startPoint and endPoint are display pixels, so the difference between the two
            // centres is a pixel offset.
            Vector vectorOfWindowCenter = new Vector(this.Width / 2.0, this.Height / 2.0);
            Vector vectorOfMoveWindow = vectorOfWindowCenter - vectorOfScreenCenter; // 鼠标框选的区域应该移动到窗体中心，因此需要计算两中心坐标差
            // Converted to drawing units and applied with the same signs as Pan, this moves the
            // centre onto the box centre.
            m_Center.X -= vectorOfMoveWindow.X / m_ZoomFactor;
            m_Center.Y += vectorOfMoveWindow.Y / m_ZoomFactor;

            // 2.调整比例（确保框选的区域，放大后能全部显示到窗体上）
            double cw = Math.Abs(startPoint.X - endPoint.X) / m_ZoomFactor; // cw为框选区域在视图中的宽度
            double ch = Math.Abs(startPoint.Y - endPoint.Y) / m_ZoomFactor; // ch为框选区域在视图中的高度
            // Example: at zoom 2 in a 500 by 300 area, a 100 by 30 pixel box is 50 by 15 drawing
            // units, which gives scales of 10 and 20; the smaller one, 10, makes the box fill the
            // width.
            double xscale = this.Width / cw; // this.Width为现有窗体的宽，this.Height为现有窗体的高
            double yscale = this.Height / ch;
            double scale = xscale < yscale ? xscale : yscale;
            // The new factor replaces the old one rather than multiplying it, because cw and ch
            // are already in drawing units.
            m_ZoomFactor = scale;

            UpdateTransform();
        }
    }
}
