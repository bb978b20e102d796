// Loads App.xaml as the Silverlight build generated it: the elements and the named fields that the code reads.
namespace MathToolBarDemo
{
	public partial class App
	{
		public void InitializeComponent()
		{
			System.Windows.Application.LoadComponent(this, new System.Uri("/MathToolBarDemo;component/App.xaml", System.UriKind.Relative));
		}
	}
}
