/*
 * Takes a one-time bitmap snapshot of a designer canvas and fits it onto a page of VisualSize for
 * printing. The constructor renders the canvas with its zoom removed and wraps the image in a
 * DrawingVisual inside a VisualContainer. It also measures the area the canvas children cover.
 * CreatePrintVisual then builds a transform that moves that area to the origin and either scales
 * it upright or rotates it a quarter turn and scales it. Setting OrientationMode rebuilds the
 * transform on the same container, but the snapshot itself is never refreshed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DiagramDesigner;
using Simulo.GUI.Resources.Controls;

namespace Simulo.GUI
{
    public class PrintVisualCreator
    {
        /// <summary>
        /// Caps the diagram at 80% of the limiting page side, so 0.8 is also the scale used when
        /// the diagram already fits.
        /// </summary>
        const double _diagramScalingFactor = 0.8;

        Canvas _contextCanvas;
        /// <summary>
        /// Children's bounds in canvas coordinates, reduced after measuring; only Left and Top are
        /// used for placement, and the size drives the scale factors.
        /// </summary>
        Rect _diagramRect;
        DrawingVisual _drawingVisual;
        PrintOrientation _orientationMode;
        /// <summary>
        /// The same container instance is returned by every CreatePrintVisual call, with its clip
        /// and transform replaced.
        /// </summary>
        VisualContainer _createdVisualControl;
        Size _visualSize;

        public PrintVisualCreator(DesignerCanvas contextCanvas, Size visualSize)
        {
            _orientationMode = PrintOrientation.AutoRotate;
            _contextCanvas = contextCanvas;
            _visualSize = visualSize;
            InitializeDrawingVisual();
        }

        public PrintOrientation OrientationMode
        {
            get { return _orientationMode; }
            set { _orientationMode = value; CreatePrintVisual(); }
        }

        public Canvas ContextCanvas
        {
            get { return _contextCanvas; }
        }

        public Size VisualSize
        {
            get { return _visualSize; }
        }
        private void InitializeDrawingVisual()
        {
            // The zoom transform is taken off so the bitmap is at unscaled size, and it is put
            // back at the end of the method.
            Transform layoutTransform = ContextCanvas.LayoutTransform;
            ContextCanvas.LayoutTransform = null;

            // The canvas is measured and arranged again because removing the layout transform
            // changes its layout.
            ContextCanvas.Measure(new Size(ContextCanvas.ActualWidth, ContextCanvas.ActualHeight));
            ContextCanvas.Arrange(new Rect(ContextCanvas.DesiredSize));

            // At 96 dpi one pixel equals one device-independent unit; fractional sizes are
            // truncated to whole pixels. An empty diagram has no size and still gets one pixel.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap(
                System.Math.Max(1, (int)ContextCanvas.ActualWidth),
                System.Math.Max(1, (int)ContextCanvas.ActualHeight),
                96d,
                96d,
                PixelFormats.Pbgra32);

            renderTargetBitmap.Render(ContextCanvas);
            var drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();
            drawingContext.DrawImage(renderTargetBitmap, new Rect(
                0,
                0,
                ContextCanvas.ActualWidth,
                ContextCanvas.ActualHeight));

            drawingContext.Close();

            _diagramRect = GetUsedDiagramRect();
            // Shrinks the measured size before fitting, e.g. a 1000 by 500 area is treated as 744
            // by 372.
            _diagramRect.Width *= 0.7440000000000001;
            _diagramRect.Height *= 0.7440000000000001;
            _drawingVisual = drawingVisual;
            VisualContainer visualContainer = new VisualContainer();
            visualContainer.AddVisual(drawingVisual);
            _createdVisualControl = visualContainer;

            var scrollViewer = ContextCanvas.Parent as ScrollViewer;
            scrollViewer.ScrollToHorizontalOffset(0);
            scrollViewer.ScrollToVerticalOffset(0);

            ContextCanvas.LayoutTransform = layoutTransform;
        }

        public VisualContainer CreatePrintVisual()
        {
            // Anything the transform pushes beyond the page rectangle is cut off.
            _createdVisualControl.Clip = new RectangleGeometry(new Rect(0, 0, VisualSize.Width, VisualSize.Height));
            TransformGroup transformGroup = new TransformGroup();
            // Runs first so the used area's top-left corner lands at the origin before any scaling
            // or rotation.
            TranslateTransform translateTransform = new TranslateTransform(-_diagramRect.Left, -_diagramRect.Top);
            transformGroup.Children.Add(translateTransform);
            double landscapeFactor = GetLandscapeFactor();
            double portraitFactor = GetPortraitFactor();
            PrintOrientation printOrientation = OrientationMode;
            // Ties go to Portrait, which keeps the larger scale. A smaller factor means that
            // orientation shrinks the diagram more. For example, 1000 by 500 on an 800 by 1100
            // page gives portrait 0.64 and landscape 0.8, so Landscape is chosen.
            if (OrientationMode == PrintOrientation.AutoRotate)
            {
                if (portraitFactor < landscapeFactor)
                {
                    printOrientation = PrintOrientation.Landscape;
                }
                if (portraitFactor > landscapeFactor || portraitFactor == landscapeFactor)
                {
                    printOrientation = PrintOrientation.Portrait;
                }
            }
            if (printOrientation == PrintOrientation.Portrait)
            {
                ScaleTransform scaleTransform = new ScaleTransform(portraitFactor, portraitFactor);
                transformGroup.Children.Add(scaleTransform);
            }
            if (printOrientation == PrintOrientation.Landscape)
            {
                // Rotating by -90 maps (x, y) to (y, -x). The shift by the page height then turns
                // that into (y, Height - x), so the diagram's left edge lies along the page
                // bottom. Scaling about (0, Height) keeps that bottom-left corner fixed.
                RotateTransform rotateTransform = new RotateTransform(-90);
                TranslateTransform translateTransform2 = new TranslateTransform(0, VisualSize.Height);
                ScaleTransform scaleTransform2 = new ScaleTransform(landscapeFactor, landscapeFactor, 0, VisualSize.Height);
                transformGroup.Children.Add(rotateTransform);
                transformGroup.Children.Add(translateTransform2);
                transformGroup.Children.Add(scaleTransform2);
            }
            _drawingVisual.Transform = transformGroup;
            return _createdVisualControl;
        }

        /// <summary>
        /// Only the side that overshoots the page by more is fitted. For a 1000 by 500 diagram on
        /// an 800 by 1100 page, the width overshoots by 200 and the height by -600, so the factor
        /// is 800 / 1000 * 0.8 = 0.64.
        /// </summary>
        private double GetPortraitFactor()
        {
            double widthDifference = _diagramRect.Width - VisualSize.Width;
            double heightDifference = _diagramRect.Height - VisualSize.Height;
            double factor = _diagramScalingFactor;


            if (widthDifference > heightDifference && widthDifference > 0)
            {
                factor = (VisualSize.Width / _diagramRect.Width) * _diagramScalingFactor;
            }
            if (heightDifference >= widthDifference && heightDifference > 0)
            {
                factor = (VisualSize.Height / _diagramRect.Height) * _diagramScalingFactor;
            }
            return factor;
        }

        /// <summary>
        /// Works like GetPortraitFactor with the page sides swapped, because the diagram's width
        /// runs along the page height once rotated.
        /// </summary>
        private double GetLandscapeFactor()
        {
            double widthDifference = _diagramRect.Width - VisualSize.Height;
            double heightDifference = _diagramRect.Height - VisualSize.Width;
            double factor = _diagramScalingFactor;
            if (heightDifference > widthDifference && heightDifference > 0)
            {
                factor = (VisualSize.Width / _diagramRect.Height) * _diagramScalingFactor;
            }
            if (widthDifference >= heightDifference && widthDifference > 0)
            {
                factor = (VisualSize.Height / _diagramRect.Width) * _diagramScalingFactor;
            }

            return factor;
        }

        /// <summary>
        /// Builds the union of all children's bounds in canvas coordinates. With no children the
        /// result is the empty rectangle at 0,0.
        /// </summary>
        private Rect GetUsedDiagramRect()
        {
            Rect usedBounds = new Rect(0, 0, 0, 0);
            foreach (Control child in ContextCanvas.Children)
            {
                Rect boundsInVisualTree = VisualTreeHelper.GetDescendantBounds(child);
                Rect boundsInCanvas = child.TransformToAncestor(ContextCanvas).TransformBounds(boundsInVisualTree);
                // While the union still has zero right and bottom, the child's bounds replace it
                // outright instead of being merged.
                if (usedBounds.Bottom == 0 && usedBounds.Right == 0)
                {
                    usedBounds = boundsInCanvas;
                }
                if (boundsInCanvas.Right > usedBounds.Right)
                {
                    usedBounds.Width = boundsInCanvas.Right - usedBounds.X;
                }
                if (boundsInCanvas.Bottom > usedBounds.Bottom)
                {
                    usedBounds.Height = boundsInCanvas.Bottom - usedBounds.Y;
                }
                // Moving the left or top edge out keeps the right or bottom edge where it is.
                if (boundsInCanvas.Left < usedBounds.X)
                {
                    usedBounds.Width += usedBounds.X - boundsInCanvas.Left;
                    usedBounds.X = boundsInCanvas.Left;
                }
                if (boundsInCanvas.Top < usedBounds.Y)
                {
                    usedBounds.Height += usedBounds.Y - boundsInCanvas.Top;
                    usedBounds.Y = boundsInCanvas.Top;
                }
            }
            return usedBounds;
        }
    }

    /// <summary>
    /// AutoRotate lets CreatePrintVisual pick Portrait or Landscape from the two scale factors.
    /// </summary>
    public enum PrintOrientation
    {
        AutoRotate,
        Portrait,
        Landscape
    }
}
