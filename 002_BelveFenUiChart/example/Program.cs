/*
 * Shows three graph controls stacked in a three-row UniformGrid, all reading the same
 * ObservableCollection of points, so each appended point reaches all three. A DispatcherTimer
 * appends a point every 100 ms. Its Tick runs on the UI thread, where the graphs live.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace BelveFen.Ui.Chart.Example
{
	/// <summary>
	/// Opens one window with the three line graphs on one collection, and adds a point to it ten times a second.
	/// </summary>
	public static class Program
	{
		#region Entry Point

		/// <summary>
		/// WPF windows and controls need a single-threaded apartment thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			var points = new ObservableCollection<Point>();

			var panel = new UniformGrid { Rows = 3 };
			panel.Children.Add(new SimpleLineGraph { PointsSource = points, Stroke = Brushes.DarkBlue, StrokeThickness = 2 });
			panel.Children.Add(new BoundLineGraph { PointsSource = points, Fill = Brushes.LightGreen, IsXAutoBound = true, IsYAutoBound = true });
			panel.Children.Add(new ScrollLineGraph { PointsSource = points, Stroke = Brushes.DarkRed, VisibleUnits = 50, IsYAutoBound = true });

			var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) };
			timer.Tick += (s, e) =>
			{
				// x is the count before the add, giving x = 0, 1, 2 and so on. y = 50 +
				// 40·sin(x/10) stays within 10..90 and repeats about every 63 points.
				double x = points.Count;
				points.Add(new Point(x, 50 + 40 * Math.Sin(x / 10)));
			};
			// Ticks only run once Application.Run starts the dispatcher loop.
			timer.Start();

			var window = new Window { Title = "BelveFen.Ui.Chart", Width = 600, Height = 600, Content = panel };
			new Application().Run(window);
		}

		#endregion
	}
}
