/*
 * Starts App as the example host does and checks the random rows of its grid and what each column
 * toolbar's aggregate buttons show. It also checks the standard-deviation helper and that
 * exceptions from button handlers go to the script console.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using MathToolBarDemo;
using Telerik.Windows.Controls;
using Xunit;

public class AppTests
{
	/// <summary>Starts App as the example starts it and gives the grid of its page.</summary>
	private static RadGridView Start(out App app)
	{
		app = new App();
		app.HostStart();
		return (RadGridView)((MainPage)app.RootVisual).FindName("RadGridView1");
	}

	private static string Press(App app, GridViewDataColumn column, string button)
	{
		MathToolBar toolbar = (MathToolBar)column.Header;
		app.HostPress((Button)toolbar.FindName(button));
		return ((TextBox)toolbar.FindName("textboxResult")).Text;
	}

	[Fact]
	public void StartShowsGridOfTenRandomRowsWithAToolbarPerColumn()
	{
		RadGridView grid = Start(out App app);

		RandomData[] rows = grid.ItemsSource.Cast<RandomData>().ToArray();
		Assert.Equal(10, rows.Length);
		Assert.All(rows.SelectMany(r => new[] { r.Value1, r.Value2 }), v => Assert.True(v >= 0 && v < 100));
		Assert.Equal(new[] { "Value1", "Value2" }, grid.Columns.Select(c => ((TextBlock)((MathToolBar)c.Header).FindName("caption")).Text));
	}

	[Fact]
	public void ButtonsShowTheirColumnsAggregates()
	{
		RadGridView grid = Start(out App app);
		RandomData[] rows = grid.ItemsSource.Cast<RandomData>().ToArray();

		foreach (GridViewDataColumn column in grid.Columns)
		{
			double[] values = rows.Select(r => column.DataMemberBinding.Path.Path == "Value1" ? r.Value1 : r.Value2).ToArray();
			// Dividing by 9 (the 10 rows minus one) gives the sample deviation, the form that the
			// StdDev test below pins down.
			double deviation = Math.Sqrt(values.Sum(v => (v - values.Average()) * (v - values.Average())) / 9);
			string sum = Press(app, column, "sumButton");
			// The tolerance of 0.005 allows for results shown with two decimals, the "{0:F}" form
			// that the Count check expects.
			Assert.Equal(values.Sum(), double.Parse(sum), 0.005);
			Assert.Equal(values.Average(), double.Parse(Press(app, column, "avgButton")), 0.005);
			Assert.Equal(deviation, double.Parse(Press(app, column, "stddevButton")), 0.005);
			Assert.Equal(string.Format("{0:F}", 10), Press(app, column, "countButton"));

			// A second press shows the same, and adds no second function.
			Assert.Equal(sum, Press(app, column, "sumButton"));
			// Sum, Avg, StdDev and Count each add one function, so pressing a button again must
			// not raise the count above 4.
			Assert.Equal(4, column.AggregateFunctions.Count);
		}
	}

	[Fact]
	public void StdDevIsTheSampleDeviationAndZeroForFewerThanTwoItems()
	{
		// For 2, 4 and 6 the mean is 4 and the squared deviations sum to 8. Dividing by 2 (n − 1)
		// gives 4, whose root is 2.
		Assert.Equal(2, Statistics.StdDev(new[] { 2.0, 4, 6 }, v => v), 10);
		Assert.Equal(0, Statistics.StdDev(new[] { 5.0 }, v => v));
		Assert.Equal(0, Statistics.StdDev(new double[0], v => v));
	}

	[Fact]
	public void ErrorInAHandlerIsReportedToTheScriptEngineAndTheAppGoesOn()
	{
		App app = new App();
		// The toolbar is created outside any grid, so pressing its buttons is expected to fail
		// with a null-reference error.
		MathToolBar toolbar = new MathToolBar();
		TextWriter standardError = Console.Error;
		StringWriter error = new StringWriter();
		Console.SetError(error);

		// Run rethrows unless an UnhandledException handler sets Handled, so pressing twice
		// without a throw shows that the app stays usable after the first error.
		app.HostPress((Button)toolbar.FindName("sumButton"));
		app.HostPress((Button)toolbar.FindName("sumButton"));

		Console.SetError(standardError);
		// Splitting into 3 pieces means the error text was written twice, once for each press.
		Assert.Equal(3, error.ToString().Split("throw new Error(\"Unhandled Error in Silverlight Application Object reference not set").Length);
	}
}
