/*
 * A horizontal rule drawn as a coloured canvas that spans the editor viewport. Its height comes
 * from LineThickness and its colour from HeaderLevel. The width is set once at construction and
 * then follows the text view's ViewportWidthChanged event, so the line stays as wide as the
 * visible editor area.
 */
using Microsoft.VisualStudio.Text.Editor;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Media;

namespace App.CodeMap
{
    internal sealed partial class LineView : UserControl
    {
        private ITextView view;

        public LineView(LineThickness thickness, HeaderLevel level, ITextView textView)
        {
            InitializeComponent();
            view = textView;
            // The handler is attached before any sizing, and it keeps the line as wide as the
            // viewport after every width change.
            view.ViewportWidthChanged += OnViewportWidthChanged;
            // Thin, Medium and Thick give 1, 2 and 3 pixels. Any other value leaves the height set
            // in the markup.
            switch (thickness)
            {
                case LineThickness.Thin:
                    lineCanvas.Height = 1;
                    break;

                case LineThickness.Medium:
                    lineCanvas.Height = 2;
                    break;

                case LineThickness.Thick:
                    lineCanvas.Height = 3;
                    break;
            }

            // Dark gray is the fallback for any level not matched below.
            Color color = Colors.DarkGray;
            switch (level)
            {
                case HeaderLevel.Red:
                    color = Colors.Red;
                    break;

                case HeaderLevel.Green:
                    color = Colors.Green;
                    break;

                case HeaderLevel.Gray:
                    color = Colors.Gray;
                    break;

                case HeaderLevel.Blue:
                    color = Colors.Blue;
                    break;

                case HeaderLevel.Cyan:
                    color = Colors.Cyan;
                    break;

                case HeaderLevel.Magenta:
                    color = Colors.Magenta;
                    break;

                case HeaderLevel.Yellow:
                    color = Colors.Yellow;
                    break;

                case HeaderLevel.Black:
                    color = Colors.Black;
                    break;

                case HeaderLevel.White:
                    color = Colors.White;
                    break;
            }

            lineCanvas.Background = new SolidColorBrush(color);
            // Snapping to device pixels keeps a 1-pixel line sharp rather than blurred across two
            // rows.
            lineCanvas.SnapsToDevicePixels = true;
            // Needed at construction because the width-change event fires only on later changes.
            lineCanvas.Width = view.ViewportWidth;
        }

        private void OnViewportWidthChanged(object sender, System.EventArgs e)
        {
            lineCanvas.Width = view.ViewportWidth;
        }
    }
}
