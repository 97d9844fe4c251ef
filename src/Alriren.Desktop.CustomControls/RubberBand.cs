/*
 * Tracks a drag that starts with the left button, redrawing the translucent rectangle child on
 * each move while the mouse is captured and hiding it when the button is released.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Alriren.Desktop.CustomControls
{
    /// <summary>
    /// Plocha, na které tažení myší kreslí obdélník; po puštění tlačítka je vybraný obdélník v SelectedRect
    /// </summary>
    public class RubberBand : Canvas
    {
        private readonly Rectangle _band = new Rectangle { Stroke = Brushes.DodgerBlue, StrokeThickness = 1, Fill = new SolidColorBrush(Color.FromArgb(40, 30, 144, 255)), Visibility = Visibility.Collapsed };
        private Point _start;

        public Rect SelectedRect { get; private set; }

        public RubberBand()
        {
            // A transparent background makes empty canvas areas hit-testable, so a press anywhere
            // reaches the handlers.
            Background = Brushes.Transparent;
            Children.Add(_band);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            _start = e.GetPosition(this);
            // A press starts a zero-size rectangle at the press point.
            SelectedRect = new Rect(_start, _start);
            Draw();
            _band.Visibility = Visibility.Visible;
            // Capture keeps moves and the release reaching this canvas after the pointer leaves
            // it, and IsMouseCaptured then marks a drag in progress.
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsMouseCaptured)
            {
                // Rect normalizes the corners: start (100,100) and pointer (40,70) give X 40, Y
                // 70, width 60 and height 30.
                SelectedRect = new Rect(_start, e.GetPosition(this));
                Draw();
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
                _band.Visibility = Visibility.Collapsed;
                e.Handled = true;
            }
        }

        private void Draw()
        {
            SetLeft(_band, SelectedRect.X);
            SetTop(_band, SelectedRect.Y);
            _band.Width = SelectedRect.Width;
            _band.Height = SelectedRect.Height;
        }
    }
}
