/*
 * Adds a toolbar to grid column headers that shows the column's sum, average, count or standard
 * deviation on demand. On load it finds the data column of the enclosing header cell. Each button
 * then registers an aggregate function on that column, but only if none with its key exists yet,
 * and reads the recalculated result back by that key. Standard deviation uses a custom aggregate
 * that directs the grid to Statistics.StdDev.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MathToolBarDemo
{
	public partial class MathToolBar : UserControl
	{
		public MathToolBar()
		{
			this.InitializeComponent();

			this.Loaded += new RoutedEventHandler(MathToolBar_Loaded);
		}

		public static readonly DependencyProperty HeaderTextProperty =
			DependencyProperty.Register("HeaderText", typeof(string), typeof(MathToolBar), null);

		string sourceField
		{
			get
			{
				return dataColumn.DataMemberBinding.Path.Path;
			}
		}

		GridViewDataColumn dataColumn;

		void MathToolBar_Loaded(object sender, RoutedEventArgs e)
		{
			this.caption.Text = this.HeaderText;
			// The click handlers read this column and its bound field, so they work only after
			// Loaded has set it.
			this.dataColumn = this.ParentOfType<GridViewHeaderCell>().Column as GridViewDataColumn;
		}

		public string HeaderText
		{
			get { return (string)GetValue(HeaderTextProperty); }
			set { SetValue(HeaderTextProperty, value); }
		}

		private void sumButton_Click(object sender, RoutedEventArgs e)
		{
			// The key joins the function kind and the bound field, e.g. "sumValue1", so each
			// column and function pair is added once and reused on later clicks.
			string key = "sum" + sourceField;
			if (dataColumn.AggregateFunctions[key] == null)
			{
				dataColumn.AggregateFunctions.Add(new Telerik.Windows.Data.SumFunction()
				{
					FunctionName = key,
					SourceField = sourceField,
					ResultFormatString = "{0:F}"
				});

			}

			DisplayResult(key);
		}

		private void avgButton_Click(object sender, RoutedEventArgs e)
		{
			string key = "avg" + sourceField;
			if (dataColumn.AggregateFunctions[key] == null)
			{
				dataColumn.AggregateFunctions.Add(new Telerik.Windows.Data.AverageFunction()
				{
					FunctionName = key,
					SourceField = sourceField,
					ResultFormatString = "{0:F}"
				});
			}

			DisplayResult(key);
		}

		private void DisplayResult(string functionName)
		{
			// Recalculates the grid's aggregates so the result read next reflects the current
			// items.
			this.dataColumn.DataControl.CalculateAggregates();
			this.textboxResult.Text = this.dataColumn.DataControl.AggregateResults[functionName].FormattedValue.ToString();
		}

		private void countButton_Click(object sender, RoutedEventArgs e)
		{
			string key = "count" + sourceField;
			if (dataColumn.AggregateFunctions[key] == null)
			{
				// Count sets no SourceField because it counts items rather than reading the
				// column's values.
				dataColumn.AggregateFunctions.Add(new Telerik.Windows.Data.CountFunction()
				{
					FunctionName = key,
					ResultFormatString = "{0:F}"
				});
			}

			DisplayResult(key);
		}

		private void stddevButton_Click(object sender, RoutedEventArgs e)
		{
			string key = "std" + sourceField;
			if (dataColumn.AggregateFunctions[key] == null)
			{
				dataColumn.AggregateFunctions.Add(new StandardDeviationFunction()
				{
					FunctionName = key,
					SourceField = sourceField,
					ResultFormatString = "{0:F}"
				});

			}
			DisplayResult(key);
		}

	}

	/// <summary>
	/// Describes an aggregate function that calculates the statistical standard deviation of the elements in the grid control.
	/// </summary>
	public class StandardDeviationFunction : EnumerableSelectorAggregateFunction
	{
		/// <summary>
		/// Gets the name of the associated LinQ extension method associated with a specified type of functions. 
		/// </summary>
		protected override string AggregateMethodName
		{
			get { return "StdDev"; }
		}

		/// <summary>
		/// Gets the type containing the associated LinQ extension methods.
		/// </summary>
		protected override Type ExtensionMethodsType
		{
			get { return typeof(Statistics); }
		}
	}

	/// <summary>
	/// A class containing the methods to calculate the standard deviation.
	/// </summary>
	public static class Statistics
	{
		public static double StdDev<TSource>(IEnumerable<TSource> source, Func<TSource, double> selector)
		{
			int n = source.Count();
			if (n > 1)
			{
				IEnumerable<double> values = source.Select(selector);
				double sum = SumOfSquaredDeviations(values);

				// This is the sample standard deviation, dividing by n - 1; e.g. values 2 and 4
				// have mean 3, their squared deviations sum to 2, and sqrt(2 / 1) is about 1.41.
				return Math.Sqrt(sum / (n - 1));
			}
			else
			{
				// With zero or one item the n - 1 divisor would be zero or negative, so the result
				// is 0.
				return 0;
			}
		}

		/// <summary>
		/// Returns the sum of squared deviations from the mean; values is
		/// enumerated twice.
		/// </summary>
		private static double SumOfSquaredDeviations(IEnumerable<double> values)
		{
			double avg = values.Average();
			double sum = 0;

			foreach (double v in values)
			{
				sum += Math.Pow(v - avg, 2);
			}
			return sum;
		}
	}
}
