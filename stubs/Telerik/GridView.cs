// Stand-in for the grid library that MainPage.xaml and MathToolBar use, which no registry here serves:
// only the members they call. It draws nothing, but holds the columns and rows and computes the aggregates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
	public class RadGridView : FrameworkElement
	{
		public RadGridView()
		{
			this.Loaded += this.RadGridView_Loaded;
		}

		public List<GridViewDataColumn> Columns { get; } = new List<GridViewDataColumn>();

		public IEnumerable ItemsSource { get; set; }

		public Dictionary<string, AggregateResult> AggregateResults { get; } = new Dictionary<string, AggregateResult>();

		/// <summary>Computes each aggregate function of each column over ItemsSource, under its FunctionName.</summary>
		public void CalculateAggregates()
		{
			this.AggregateResults.Clear();
			foreach (AggregateFunction function in this.Columns.SelectMany(c => c.AggregateFunctions))
			{
				object value = function.Calculate(this.ItemsSource.Cast<object>());
				this.AggregateResults[function.FunctionName] = new AggregateResult { FormattedValue = string.Format(function.ResultFormatString, value) };
			}
		}

		/// <summary>Once loaded, the grid shows each column's Header inside a header cell.</summary>
		private void RadGridView_Loaded(object sender, RoutedEventArgs e)
		{
			foreach (GridViewDataColumn column in this.Columns)
			{
				column.DataControl = this;
				this.AddLogicalChild(new GridViewHeaderCell { Column = column, Content = column.Header });
			}
		}
	}

	public class GridViewDataColumn
	{
		public Binding DataMemberBinding { get; set; }

		public object Header { get; set; }

		public AggregateFunctionCollection AggregateFunctions { get; } = new AggregateFunctionCollection();

		public RadGridView DataControl { get; internal set; }
	}

	public static class ParentOfTypeExtensions
	{
		public static T ParentOfType<T>(this FrameworkElement element) where T : FrameworkElement
		{
			return element.Parent as T ?? element.Parent?.ParentOfType<T>();
		}
	}
}

namespace Telerik.Windows.Controls.GridView
{
	public class GridViewHeaderCell : ContentControl
	{
		public GridViewDataColumn Column { get; internal set; }
	}
}

namespace Telerik.Windows.Data
{
	public class AggregateResult
	{
		public object FormattedValue { get; internal set; }
	}

	public class AggregateFunctionCollection : Collection<AggregateFunction>
	{
		/// <summary>The function of that name, or null where there is none.</summary>
		public AggregateFunction this[string functionName]
		{
			get { return this.FirstOrDefault(f => f.FunctionName == functionName); }
		}
	}

	public abstract class AggregateFunction
	{
		public string FunctionName { get; set; }

		public string ResultFormatString { get; set; }

		internal abstract object Calculate(IEnumerable<object> items);
	}

	public class CountFunction : AggregateFunction
	{
		internal override object Calculate(IEnumerable<object> items)
		{
			return items.Count();
		}
	}

	public abstract class EnumerableSelectorAggregateFunction : AggregateFunction
	{
		public string SourceField { get; set; }

		protected abstract string AggregateMethodName { get; }

		protected virtual Type ExtensionMethodsType
		{
			get { return typeof(Enumerable); }
		}

		/// <summary>
		/// Calls the method AggregateMethodName(items, selector) of ExtensionMethodsType, the selector
		/// reading SourceField of each item.
		/// </summary>
		internal override object Calculate(IEnumerable<object> items)
		{
			Func<object, double> selector = item => Convert.ToDouble(item.GetType().GetProperty(this.SourceField).GetValue(item));
			MethodInfo method = this.ExtensionMethodsType.GetMethods()
				.Where(m => m.Name == this.AggregateMethodName && m.IsGenericMethod)
				.Select(m => m.MakeGenericMethod(typeof(object)))
				.First(m => m.GetParameters()[1].ParameterType == selector.GetType());
			return method.Invoke(null, new object[] { items, selector });
		}
	}

	public class SumFunction : EnumerableSelectorAggregateFunction
	{
		protected override string AggregateMethodName
		{
			get { return "Sum"; }
		}
	}

	public class AverageFunction : EnumerableSelectorAggregateFunction
	{
		protected override string AggregateMethodName
		{
			get { return "Average"; }
		}
	}
}
