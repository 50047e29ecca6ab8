/*
 * Defines a label that the user moves and resizes with the left mouse button, with the action
 * chosen by the cursor shape. While no button is held, OnMouseMove sets the cursor from where the
 * pointer sits: a 3-pixel band on the right edge, the bottom edge, or both, and otherwise the
 * hand. With the button held, the same method either moves the label by stacking a translation
 * onto its previous render transform or changes Width and Height. Edges are kept within bounds
 * read from GlobalState, and then Drag or Resize is raised. The last pointer position and
 * transform carry from one move to the next in two public fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Horoscope
{
    public class DraggableLabel : Label
    {
        /// <summary>
        /// Backing delegates for the public Drag and Resize events; the accessors below only add to
        /// and remove from these.
        /// </summary>
        event ValueChangedHandler _dragEventHandler;
        event ItemChangedHandler _resizeEventHandler;
        public Point _previousLocation = new Point();
        public Transform _previousTransform = null;
        /// <summary>
        /// Points the default style key at Label, so this control takes Label's default style and
        /// template instead of needing one of its own.
        /// </summary>
        static DraggableLabel()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DraggableLabel), new FrameworkPropertyMetadata(typeof(Label)));            
        }


        public event ValueChangedHandler Drag
        {
            add { _dragEventHandler += value; }
            remove { _dragEventHandler -= value; }
        }

        public event ItemChangedHandler Resize
        {
            add { _resizeEventHandler += value; }
            remove { _resizeEventHandler -= value; }
        }

        /// <summary>
        /// Raises Drag only when a handler is attached, passing the pointer position in the
        /// parent's coordinates.
        /// </summary>
        protected void OnDrag(PointEventArgs2 e)
        {
            if (_dragEventHandler != null)
                _dragEventHandler(this, e);
        }

        protected void OnResize(ResizeEventArgs e)
        {
            if (_resizeEventHandler != null)
                _resizeEventHandler(this, e);         
        }

        /// <summary>
        /// Describes the label by its Name plus the value the current cursor shape implies: window
        /// position for the hand, width for SizeWE, height for SizeNS; any other cursor gives the
        /// name alone.
        /// </summary>
        public override string ToString()
        {
            string text = string.Empty;
            // Width and Height are NaN when the size is automatic, so the rendered size stands in.
            double width = (double.IsNaN(Width) ? ActualWidth : Width);
            double height = (double.IsNaN(Height) ? ActualHeight : Height);
            if (Cursor == Cursors.Hand)
            {
                Window ParentWindow = Window.GetWindow(this);
                
                System.Windows.Point relativePoint =
                this.TranslatePoint(new System.Windows.Point(0, 0), ParentWindow);


                text = " : X = " + relativePoint.X +
                           ", Y = " + relativePoint.Y;
            }

            else if (Cursor == Cursors.SizeWE)

                text = " : Width2 = " + width;
            else if (Cursor == Cursors.SizeNS)
                text = " : Height2 = " + height;

            return Name + text;
        }

        /// <summary>
        /// Returning null removes the layout clip, so unless ClipToBounds is set the content can
        /// draw outside its layout slot.
        /// </summary>
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            if (!ClipToBounds)
                return null;
            return base.GetLayoutClip(layoutSlotSize);
        }

        /// <summary>
        /// Takes mouse capture when the pointer enters with the left button already down, so moves
        /// keep arriving here during a drag.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                CaptureMouse();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            ReleaseMouseCapture();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            bool isMouseCaptured = CaptureMouse();
            base.OnMouseLeftButtonDown(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            ReleaseMouseCapture();
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Positions are taken relative to the parent, so the delta from the previous move is
            // the distance the pointer travelled, unaffected by the label's own transform.
            Point point = e.MouseDevice.GetPosition((IInputElement)Parent);
            Point pointDelta = new Point((point.X - _previousLocation.X), (point.Y - _previousLocation.Y));
            TranslateTransform translate = new TranslateTransform(pointDelta.X, pointDelta.Y);
            double width = ((double.IsNaN(Width)) ? ActualWidth : Width);
            double height = ((double.IsNaN(Height)) ? ActualHeight : Height);
            Point locationFromControl = e.MouseDevice.GetPosition(this);
            // Mouse position in the parent minus mouse position in the label gives the label's
            // top-left corner in the parent, including any render transform already applied.
            Point locationFromForm = new Point((point.X - locationFromControl.X), (point.Y - locationFromControl.Y));

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Cursor == Cursors.Hand)
                {
                    // Each check clamps one edge: if the move would put the left edge below
                    // HouseCount, the translation is cut so the edge lands exactly on it. With the
                    // left edge at 12, HouseCount 10 and a delta of -5, 7 is below 10, so
                    // translate.X becomes -2.
                    if (locationFromForm.X + pointDelta.X < GlobalState.HouseCount) 
                    {
                        translate.X = GlobalState.HouseCount - locationFromForm.X;                            
                    }

                    if (locationFromForm.Y + pointDelta.Y < GlobalState.NakshatraCount)
                    {
                        translate.Y = GlobalState.NakshatraCount - locationFromForm.Y;
                    }

                    // The right and bottom edges are held to RasiCount and PlanetCount the same
                    // way, with the size subtracted so the far edge lands on the bound.
                    if (locationFromForm.X + Width + pointDelta.X >
                        GlobalState.RasiCount)
                    {
                        translate.X = (GlobalState.RasiCount) - locationFromForm.X - Width;
                    }

                    if (locationFromForm.Y + Height + pointDelta.Y > 
                        GlobalState.PlanetCount)
                    {
                        translate.Y = (GlobalState.PlanetCount) - locationFromForm.Y - Height;
                    }

                    // The new step is appended to the previous transform rather than replacing it,
                    // since the delta covers only this move; the group gains one level per drag
                    // move.
                    TransformGroup transform = new TransformGroup();
                    if (_previousTransform != null)
                        transform.Children.Add(_previousTransform);
                    transform.Children.Add(translate);

                    RenderTransform = transform;
                    OnDrag(new PointEventArgs2(point));                           
                }

                // Corner resize: each dimension grows by the delta unless the far edge would pass
                // its bound, in which case it is set to reach the bound, and only if the result
                // stays above the minimum.
                if (Cursor == Cursors.SizeNWSE)
                {
                    if (locationFromForm.X + Width + pointDelta.X > GlobalState.RasiCount)
                    {
                        if ((GlobalState.RasiCount) - locationFromForm.X > MinWidth)
                            Width = (GlobalState.RasiCount) - locationFromForm.X;
                    }
                    else if (Width + pointDelta.X > MinWidth)
                        Width = width + pointDelta.X;

                    if (locationFromForm.Y + Height + pointDelta.Y > GlobalState.PlanetCount)
                    {
                        if ((GlobalState.PlanetCount) - locationFromForm.Y > MinHeight)
                            Height = (GlobalState.PlanetCount) - locationFromForm.Y;
                    }
                    else if (Height + pointDelta.Y > MinHeight)
                        Height = height + pointDelta.Y;

                    OnResize(new ResizeEventArgs(new Size(Width, Height)));
                }

                // Horizontal resize alone, with the same right-edge rule as the corner case.
                if (Cursor == Cursors.SizeWE)
                {
                    if (locationFromForm.X + Width + pointDelta.X > GlobalState.RasiCount)
                    {
                        if ((GlobalState.RasiCount) - locationFromForm.X > MinWidth)
                            Width = (GlobalState.RasiCount) - locationFromForm.X;
                    }
                    else if (Width + pointDelta.X > MinWidth)
                        Width = width + pointDelta.X;

                    OnResize(new ResizeEventArgs(new Size(Width, Height)));
                }

                if (Cursor == Cursors.SizeNS)
                {
                    if (locationFromForm.Y + Height + pointDelta.Y > GlobalState.PlanetCount)
                    {
                        if ((GlobalState.PlanetCount) - locationFromForm.Y > MinHeight)
                            Height = (GlobalState.PlanetCount) - locationFromForm.Y;
                    }
                    else if (Height + pointDelta.Y > MinHeight)
                        Height = height + pointDelta.Y;

                    OnResize(new ResizeEventArgs(new Size(Width, Height)));
                }
            }
            else
            {
                // Hover branch: rc1 is the bottom 3-pixel band and rc2 the right one. With a 100
                // by 40 label, a point at (98, 38) lies in both and gives the corner cursor, (98,
                // 10) gives SizeWE and (50, 38) gives SizeNS.
                Rect rc1 = new Rect(0, height - 3, width, 3);
                Rect rc2 = new Rect(width - 3, 0, 3, height);

                Window window = Window.GetWindow(this);

                // The window-relative mouse position is mapped back into this label's coordinates
                // for the band tests.
                Point target = window.TranslatePoint(
                e.MouseDevice.GetPosition(window), this);

                if (rc2.Contains(target) && rc1.Contains(target))
                    Cursor = Cursors.SizeNWSE;
                else if (rc2.Contains(target))
                    Cursor = Cursors.SizeWE;
                else if (rc1.Contains(target))
                    Cursor = Cursors.SizeNS;
                else
                    Cursor = Cursors.Hand;
            }

            // Saved on every move, hovering included, so the first drag delta is measured from the
            // last hovered position and the first drag transform stacks on the current one.
            _previousLocation = point;
            _previousTransform = RenderTransform;

            base.OnMouseMove(e);
        }
    }
}
