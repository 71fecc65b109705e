/*
 * A user control that draws a straight line between two points. The constructor builds a
 * one-segment path geometry and binds its start point to Source and its segment end to
 * Destination. Setting either dependency property therefore moves the line with no further code.
 * The line is drawn as a thick pink stroke that forms the control's content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// Represents a connection in a Graph or other node-based diagram.
    /// </summary>
    public sealed class GraphEdge : UserControl
    {
        /// <summary>
        /// Both points default to (0,0), so a new edge has zero length until Source or Destination
        /// is set.
        /// </summary>
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(Point), typeof(GraphEdge), new FrameworkPropertyMetadata(new Point()));

        public static readonly DependencyProperty DestinationProperty =
           DependencyProperty.Register("Destination", typeof(Point), typeof(GraphEdge), new FrameworkPropertyMetadata(new Point()));

        /// <summary>
        /// Gets or sets the start location of the edge.
        /// </summary>
        public Point Source
        {
            get { return (Point)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the end location of the edge.
        /// </summary>
        public Point Destination
        {
            get { return (Point)GetValue(DestinationProperty); }
            set { SetValue(DestinationProperty, value); }
        }

        public GraphEdge()
        {
            // The figure holds only this stroked segment, so the geometry is one line from the
            // figure's StartPoint to the segment's Point.
            var lineSegment = new LineSegment { IsStroked = true };
            var pathFigure = new PathFigure { Segments = { lineSegment } };
            var pathGeometry = new PathGeometry { Figures = { pathFigure } };

            // These bindings name this control as their source, so they track Source and
            // Destination whatever the DataContext is.
            var sourceBinding = new Binding { Source = this, Path = new PropertyPath(SourceProperty) };
            var destinationBinding = new Binding { Source = this, Path = new PropertyPath(DestinationProperty) };
            BindingOperations.SetBinding(pathFigure, PathFigure.StartPointProperty, sourceBinding);
            BindingOperations.SetBinding(lineSegment, LineSegment.PointProperty, destinationBinding);

            // For a horizontal edge such as (0,5) to (50,5), the geometry has zero height, and
            // MinHeight still gives the Path one unit; MinWidth does the same for vertical edges.
            Content = new Path
            {
                Data = pathGeometry,
                StrokeThickness = 5,
                Stroke = Brushes.Pink,
                MinWidth = 1,
                MinHeight = 1,
            };
        }
    }
}
