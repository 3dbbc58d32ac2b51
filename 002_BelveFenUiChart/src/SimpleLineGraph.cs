/*
 * Draws a filled line graph from a list of points as a WPF element. The PointsSource dependency
 * property holds the list; when it changes, the callback stops listening to the old list, stores
 * the new one in points and listens to it if it raises change notifications. Each notification
 * passes every added point to OnPointAddedOverride and then requests a redraw. OnRender maps every
 * point through TransformPoint, which calls the overridable TransformPointOverride and then flips
 * Y, and builds one figure that drops to the bottom edge at both ends, filled with Fill and
 * outlined with Stroke.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using System.Collections.Specialized;
using System.Linq;

namespace BelveFen.Ui.Chart
{
	/// <summary>
	/// Draw some lines according to a list of points
	/// </summary>
	public class SimpleLineGraph : FrameworkElement
	{
		#region DependencyProperties

		public static readonly DependencyProperty PointsSourceProperty
			= DependencyProperty.Register("PointsSource", typeof(IList<Point>), typeof(SimpleLineGraph), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, (s, e) =>
			{
				// Order matters: the handler is removed while points still refers to the old list,
				// then the field is swapped and the new list is hooked.
				SimpleLineGraph g = (SimpleLineGraph)s;
				g.OnPointsSourceUpdated(false);
				g.points = e.NewValue as IList<Point>;
				g.OnPointsSourceUpdated(true);
			}));

		public static readonly DependencyProperty StrokeProperty
			= DependencyProperty.Register("Stroke", typeof(Brush), typeof(SimpleLineGraph), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty StrokeThicknessProperty
			= DependencyProperty.Register("StrokeThickness", typeof(double), typeof(SimpleLineGraph), new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsRender));

		public static readonly DependencyProperty FillProperty
			= DependencyProperty.Register("Fill", typeof(Brush), typeof(SimpleLineGraph), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

		#endregion



		#region Protected Members

		/// <summary>
		/// The list of 2D points used to render the lines
		/// </summary>
		protected IList<Point> points;

		#endregion


		#region Protected Methods

		protected override void OnRender(DrawingContext dc)
		{
			base.OnRender(dc);

			PathFigure figure = new PathFigure();
			LineSegment segmentStart = new LineSegment();
			PolyLineSegment segmentMid = new PolyLineSegment();
			LineSegment segmentEnd = new LineSegment();

			// The two edge segments are not stroked, so the outline traces only the data while the
			// fill area reaches down to the bottom edge below the first and last points.
			segmentStart.IsStroked = false;
			segmentEnd.IsStroked = false;

			if (points != null) {
				if (points.Count() > 0) {
					// The figure starts on the bottom edge (ActualHeight) straight below the first
					// point.
					figure.StartPoint = new Point(TransformPoint(points[0]).X, ActualHeight);
					segmentStart.Point = TransformPoint(points[0]);

					// The first point is already the target of segmentStart, so the polyline
					// starts from index 1.
					for (int i = 1; i < points.Count; i++)
						segmentMid.Points.Add(TransformPoint(points[i]));

					segmentEnd.Point = new Point(TransformPoint(points.Last()).X, ActualHeight);

					figure.Segments.Add(segmentStart);
					figure.Segments.Add(segmentMid);
					figure.Segments.Add(segmentEnd);
				}
			}

			// With a null or empty list the figure has no segments.
			PathGeometry geometry = new PathGeometry();
			geometry.Figures.Add(figure);

			Brush fill = Fill;
			Pen pen = new Pen(Stroke, StrokeThickness);
			dc.DrawGeometry(fill, pen, geometry);
		}

		/// <summary>
		/// Example: with ActualHeight 100, a transformed Y of 30 becomes 70, because WPF's Y grows
		/// downward.
		/// </summary>
		private Point TransformPoint(Point p)
		{
			Point transformed = TransformPointOverride(p);

			// Y-Axis is inverted
			transformed.Y = ActualHeight - transformed.Y;

			return transformed;
		}

		/// <summary>
		/// Used to transform information before to display it
		/// </summary>
		protected virtual Point TransformPointOverride(Point p)
		{
			return p;
		}

		private void OnPointsSourceUpdated(bool isChanged)
		{
			INotifyCollectionChanged observable = points as INotifyCollectionChanged;

			// Lists without INotifyCollectionChanged are still drawn, but changes to them call
			// neither OnPointAddedOverride nor a redraw.
			if (!isChanged && observable != null) CollectionChangedEventManager.RemoveHandler(observable, OnPointsSourceCollectionChanged);
			else if (isChanged && observable != null) CollectionChangedEventManager.AddHandler(observable, OnPointsSourceCollectionChanged);
		}

		private void OnPointsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Removals and resets carry no NewItems, so they only redraw; each added item is cast
			// to Point, which throws for any other type.
			if (e.NewItems != null) {
				foreach (var item in e.NewItems) {
					Point p = (Point)item;
					OnPointAddedOverride(p);
				}
			}

			InvalidateVisual();
		}

		/// <summary>
		/// Used to react when a point is added
		/// </summary>
		protected virtual void OnPointAddedOverride(Point p)
		{
			// Nothing by default
		}

		#endregion


		#region Public Properties

		public IList<Point> PointsSource
		{
			get { return (IList<Point>)GetValue(PointsSourceProperty); }
			set { SetValue(PointsSourceProperty, value); }
		}

		public Brush Stroke
		{
			get { return (Brush)GetValue(StrokeProperty); }
			set { SetValue(StrokeProperty, value); }
		}

		public double StrokeThickness
		{
			get { return (double)GetValue(StrokeThicknessProperty); }
			set { SetValue(StrokeThicknessProperty, value); }
		}

		public Brush Fill
		{
			get { return (Brush)GetValue(FillProperty); }
			set { SetValue(FillProperty, value); }
		}

		#endregion
	}
}
