/*
 * A WPF Label that the user can drag with the left mouse button, and whose cursor changes to a
 * resize arrow near its right or bottom edge. Each mouse move either shifts the label by the
 * distance since the previous move (when the button is held and the cursor is the hand) or picks a
 * cursor from where the pointer sits inside the label. The two _previous fields carry state from
 * one move to the next. Mouse capture is taken on button-down, or on entering with the button
 * held, and released on button-up or leave. ToString reports position or size according to the
 * current cursor.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;

namespace Horoscope
{
    public class MoveableLabel : System.Windows.Controls.Label
    {
        /// <summary>
        /// Drag is raised after each drag step with the mouse position relative to the parent.
        /// </summary>
        public delegate void DragHandler(object sender, PointEventArgs e);

        //添加拖动事件
        public event DragHandler Drag;

        protected void OnDrag(PointEventArgs e)
        {
            // The delegate is copied to a local first, so a handler removed after the null check
            // cannot cause a call on null.
            DragHandler handler = Drag;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Mouse position in parent coordinates at the previous move; a new delta is always
        /// measured from this point.
        /// </summary>
        public Point _previousLocation;
        /// <summary>
        /// The render transform left by the previous move; the next drag stacks its translation on
        /// top of it.
        /// </summary>
        public Transform _previousTransform;

        /// <summary>
        /// Without this, WPF would look for a default style keyed on MoveableLabel instead of
        /// reusing Label's.
        /// </summary>
        static MoveableLabel()
        {
            //覆写Label默认样式
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MoveableLabel), new FrameworkPropertyMetadata(typeof(Label)));
        }

        /// <summary>
        /// Width and height fall back to ActualWidth and ActualHeight when unset (NaN). Any cursor
        /// other than Hand, SizeWE or SizeNS, such as SizeNWSE, yields only the Name.
        /// </summary>
        public override string ToString()
        {
            string strRes = string.Empty;

            double width = Double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            double height = Double.IsNaN(this.Height) ? this.ActualHeight : this.Height;

            if (this.Cursor == Cursors.Hand)
            {
                Window win = Window.GetWindow(this);
                Point p = this.TranslatePoint(new Point(0, 0), win);
                strRes = " : X = " + p.X + ", Y = " + p.Y;
            }
            else if (this.Cursor == Cursors.SizeWE)
            {
                strRes = " : Width2 = " + width;
            }
            else if (this.Cursor == Cursors.SizeNS)
            {
                strRes = " : Height2 = " + height;
            }

            return this.Name + strRes;
        }

        /// <summary>
        /// Returning null lets content draw outside the layout slot unless ClipToBounds is set.
        /// </summary>
        protected override System.Windows.Media.Geometry GetLayoutClip(System.Windows.Size layoutSlotSize)
        {
            if (!this.ClipToBounds)
                return null;
            return base.GetLayoutClip(layoutSlotSize);
        }

        /// <summary>
        /// Capturing here keeps move events coming to the label while the button stays down.
        /// </summary>
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                this.CaptureMouse();

            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            this.ReleaseMouseCapture();
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            this.CaptureMouse();
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            this.ReleaseMouseCapture();
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            //将文本框移到面板最上方
            System.Windows.Controls.Panel.SetZIndex(this, 999);

            Point currentLocation = e.MouseDevice.GetPosition((IInputElement)this.Parent);
            Point delta = new Point(currentLocation.X - _previousLocation.X, currentLocation.Y - _previousLocation.Y);
            //以左上角为坐标存储文本框的变化
            TranslateTransform transform = new TranslateTransform(delta.X, delta.Y);

            double width = Double.IsNaN(this.Width) ? this.ActualWidth : this.Width;
            double height = Double.IsNaN(this.Height) ? this.ActualHeight : this.Height;
            Point origin = e.MouseDevice.GetPosition(this);
            // The label's top-left corner in parent coordinates: for example, the mouse at
            // (150,80) in the parent and (10,5) in the label gives (140,75).
            Point originom = new Point(currentLocation.X - origin.X, currentLocation.Y - origin.Y);


            if (e.LeftButton == MouseButtonState.Pressed) //拖动文本框
            {
                if (this.Cursor == Cursors.Hand)
                {
                    // Left and top are clamped first, then right and bottom. For example,
                    // canvasLeft 20, originom.X 25 and delta.X -10 give 15 < 20, so transform.X
                    // becomes -5.
                    if (originom.X + delta.X < Fixedpagelayout.canvasLeft)
                        transform.X = Fixedpagelayout.canvasLeft - originom.X;
                    if (originom.Y + delta.Y < Fixedpagelayout.canvasTop)
                        transform.Y = Fixedpagelayout.canvasTop - originom.Y;

                    if (originom.X + width + delta.X > Fixedpagelayout.canvasWidth)
                        transform.X = Fixedpagelayout.canvasWidth - originom.X - width;
                    if (originom.Y + height + delta.Y > Fixedpagelayout.canvasHeight)
                        transform.Y = Fixedpagelayout.canvasHeight - originom.Y - height;

                    TransformGroup transformGroup = new TransformGroup();
                    // _previousTransform is the group built on the last move, so each drag step
                    // nests one group deeper.
                    if (_previousTransform != null)
                        transformGroup.Children.Add(_previousTransform); //保留文本框之前所作的变化
                    transformGroup.Children.Add(transform);
                    this.RenderTransform = transformGroup;
                    OnDrag(new PointEventArgs(currentLocation));
                }
            }
            else //文本框变形
            {
                //距离右边和下方不满3个像素时动态显示改变文本框宽度和高度光标 默认手形
                Rect bottom = new Rect(0, height - 3, width, 3);
                Rect right = new Rect(width - 3, 0, 3, height);
                Window win = Window.GetWindow(this);
                if (win == null)
                    return;
                // The mouse is mapped into label coordinates to test the 3-pixel edge strips. With
                // width 100, the right strip spans x 97–100, and a point in both strips gets the
                // diagonal cursor.
                Point curr = win.TranslatePoint(e.MouseDevice.GetPosition(win), this);
               
                if (right.Contains(curr) && bottom.Contains(curr))
                {
                    this.Cursor = Cursors.SizeNWSE;
                }
                else if (right.Contains(curr))
                {
                    this.Cursor = Cursors.SizeWE;
                }
                else if (bottom.Contains(curr))
                {
                    this.Cursor = Cursors.SizeNS;
                }
                else
                {
                    this.Cursor = Cursors.Hand;
                }
            }

           
            // This runs on hover moves too, so the next drag's delta starts from the latest
            // pointer position.
            _previousLocation = currentLocation;
            _previousTransform = this.RenderTransform;
       
            base.OnMouseMove(e);
        }
    }
}
