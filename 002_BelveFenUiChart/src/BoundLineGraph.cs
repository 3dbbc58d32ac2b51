using System;
using System.Windows;
using System.Linq;

namespace BelveFen.Ui.Chart
{
	/// <summary>
	/// An extension of the Line Graph which can bound its points
	/// </summary>
	public class BoundLineGraph : SimpleLineGraph
	{
		#region Members

		private double _yMax;
		private double _yMin;
		private double _xMax;
		private double _xMin;
		private Boolean _isXAutoBounded;
		private Boolean _isYAutoBounded;

		#endregion

		#region Public Properties

		public double YMax
		{
			get { return _yMax; }
			set { _yMax = value; }
		}

		public double YMin
		{
			get { return _yMin; }
			set { _yMin = value; }
		}

		public double XMax
		{
			get { return _xMax; }
			set { _xMax = value; }
		}

		public double XMin
		{
			get { return _xMin; }
			set { _xMin = value; }
		}

		public Boolean IsXAutoBound
		{
			get { return _isXAutoBounded; }
			set { _isXAutoBounded = value; }
		}

		public Boolean IsYAutoBound
		{
			get { return _isYAutoBounded; }
			set { _isYAutoBounded = value; }
		}

		#endregion


		#region Constructors

		/// <summary>
		/// The defaults give a fixed 0..100 range on both axes until auto-bounding is turned on.
		/// </summary>
		public BoundLineGraph()
		{
			YMax = 100;
			YMin = 0;
			XMax = 100;
			XMin = 0;
			IsXAutoBound = false;
			IsYAutoBound = false;
		}

		#endregion

		#region Protected Overridden Methods

		/// <summary>
		/// Compare new points with current max/min values, modifying max/min values if necessary
		/// </summary>
		/// <param name="p">point to compare with</param>
		protected override void OnPointAddedOverride(Point p)
		{
			if (IsXAutoBound)
			{
				// A count of 1 means this is the first point, so the bounds are reset to it
				// instead of keeping the constructor defaults. For example, a first point X=5
				// gives XMin=XMax=5.
				XMax = points.Count() > 1 ? Math.Max(p.X, XMax) : p.X;
				XMin = points.Count() > 1 ? Math.Min(p.X, XMin) : p.X;
			}

			if (IsYAutoBound)
			{
				YMax = points.Count() > 1 ? Math.Max(p.Y, YMax) : p.Y;
				YMin = points.Count() > 1 ? Math.Min(p.Y, YMin) : p.Y;
			}
		}

		/// <summary>
		/// Transform the coordinates to make sure they are within our control
		/// </summary>
		protected override Point TransformPointOverride(Point p)
		{
			Point transformed = new Point(p.X, p.Y);
			// Maps XMin to 0 and XMax to ActualWidth. With XMin=0, XMax=100 and a width of 200,
			// X=25 maps to 50. Equal bounds, such as after a single auto-bound point, divide by
			// zero.
			transformed.X = (transformed.X - XMin) / (XMax - XMin) * ActualWidth;
			transformed.Y = (transformed.Y - YMin) / (YMax - YMin) * ActualHeight;
			return transformed;
		}
		#endregion
	}
}
