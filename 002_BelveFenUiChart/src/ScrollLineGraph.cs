/*
 * Plots a line graph whose horizontal window follows the newest added point. Each point reported
 * by the base class moves the window so it spans VisibleUnits x-units ending at that point's X
 * and, when IsYAutoBound is set, widens the Y range to include the point. TransformPointOverride
 * then maps each point linearly from that window and Y range onto the control's width and height,
 * before the base class flips Y for drawing.
 */
using System;
using System.Windows;
using System.Linq;

namespace BelveFen.Ui.Chart
{
	/// <summary>
	/// An extension of the Basic Line Graph control which can scroll.
	/// </summary>
	public class ScrollLineGraph : SimpleLineGraph
	{
		#region Dependency Properties

		public static readonly DependencyProperty VisibleUnitsProperty
			= DependencyProperty.Register("VisibleUnits", typeof(double), typeof(ScrollLineGraph), new UIPropertyMetadata(10.0));

		public static readonly DependencyProperty YMaxProperty
			= DependencyProperty.Register("YMax", typeof(double), typeof(ScrollLineGraph), new UIPropertyMetadata(100.0));

		public static readonly DependencyProperty YMinProperty
			= DependencyProperty.Register("YMin", typeof(double), typeof(ScrollLineGraph), new UIPropertyMetadata(0.0));

		#endregion

		#region Members

		private double xMin;
		private double xMax;

		private Boolean _isYAutoBounded;

		#endregion

		#region Public Properties

		public Boolean IsYAutoBound
		{
			get { return _isYAutoBounded; }
			set { _isYAutoBounded = value; }
		}

		#endregion
		#region Constructors, Destructors
		/// <summary>
		/// Constructors
		/// </summary>
		public ScrollLineGraph()
		{
			YMax = 100;
			YMin = 0;
			xMax = Double.MinValue; // a non attended default value
			xMin = Double.MinValue; // a non attended default value
			VisibleUnits = 10;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Scroll according to the new added points...
		/// </summary>
		protected override void OnPointAddedOverride(Point p)
		{
			base.OnPointAddedOverride(p);

        	// With VisibleUnits 10 and a new point at X = 25, the window becomes 15 to 25; earlier
        	// points with X below 15 map to negative horizontal positions.
        	xMax = p.X;
        	xMin = p.X - VisibleUnits;

			if (IsYAutoBound)
			{
				// With a single point in the list the range collapses to that point's Y; after
				// that each point can only widen the range, never shrink it.
				YMax = points.Count() > 1 ? Math.Max(p.Y, YMax) : p.Y;
				YMin = points.Count() > 1 ? Math.Min(p.Y, YMin) : p.Y;
			}
		}

		protected override Point TransformPointOverride(Point p)
		{
			Point transformed = new Point(p.X, p.Y);
			// Linear map: with a 15 to 25 window and ActualWidth 200, X = 20 gives (20 - 15) / 10
			// * 200 = 100, the middle of the control.
			transformed.X = (transformed.X - xMin) / (xMax - xMin) * ActualWidth;
			transformed.Y = (transformed.Y - YMin) / (YMax - YMin) * ActualHeight;

			return transformed;
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// VisibleUnits is read only when a point is added, so a new value moves the window on the
		/// next added point.
		/// </summary>
		public double VisibleUnits
		{
			get { return (double)GetValue(VisibleUnitsProperty); }
			set { SetValue(VisibleUnitsProperty, value); }
		}

		public double YMax
		{
			get { return (double)GetValue(YMaxProperty); }
			set { SetValue(YMaxProperty, value); }
		}

		public double YMin
		{
			get { return (double)GetValue(YMinProperty); }
			set { SetValue(YMinProperty, value); }
		}

		#endregion
	}
}
