/*
 * Fills the page's grid with ten rows of random data, each row a RandomData whose two values come
 * from one shared Random. Both values fall in the range 0 up to, but not including, 100.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace MathToolBarDemo
{
	public partial class MainPage : UserControl
	{
		public MainPage()
		{
			Random r = new Random();

			this.InitializeComponent();

			List<RandomData> items = new List<RandomData>();
			for (int i = 0; i < 10; i++)
			{
				items.Add(new RandomData(r));
			}

			this.RadGridView1.ItemsSource = items;
		}
	}

	public class RandomData
	{
		public RandomData(Random random)
		{
			this.Value1 = random.NextDouble() * 100;
			this.Value2 = random.NextDouble() * 100;
		}

		private double _value1;
		public double Value1
		{
			get { return _value1; }
			set { _value1 = value; }
		}

		private double _value2;
		public double Value2
		{
			get { return _value2; }
			set { _value2 = value; }
		}
	}
}
