// Does the browser host's part: starts App, prints its page, presses the buttons that input lines name
// and prints their results; at the end it raises Exit.
using System;
using System.Linq;
using System.Windows.Controls;
using MathToolBarDemo;
using Telerik.Windows.Controls;

public static class Program
{
	public static void Main()
	{
		App app = new App();
		app.HostStart();
		RadGridView grid = (RadGridView)((MainPage)app.RootVisual).FindName("RadGridView1");
		MathToolBar[] toolbars = grid.Columns.Select(c => (MathToolBar)c.Header).ToArray();
		string[] captions = toolbars.Select(t => ((TextBlock)t.FindName("caption")).Text).ToArray();
		Console.WriteLine(string.Join("\t", captions));
		foreach (RandomData row in grid.ItemsSource)
		{
			Console.WriteLine("{0:F}\t{1:F}", row.Value1, row.Value2);
		}

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			MathToolBar toolbar = words.Length == 2 ? toolbars.ElementAtOrDefault(Array.IndexOf(captions, words[0])) : null;
			Button button = toolbar?.FindName(words[1].ToLowerInvariant() + "Button") as Button;
			if (button == null || !words[1].Equals(button.Content))
			{
				Console.WriteLine("usage: <column> <Sum|Avg|StdDev|Count>, e.g. Value1 Sum");
				continue;
			}
			app.HostPress(button);
			Console.WriteLine(((TextBox)toolbar.FindName("textboxResult")).Text);
		}
		app.HostExit();
	}
}
