// Loads MainPage.xaml as the Silverlight build generated it: the elements and the named fields that the code reads.
namespace MathToolBarDemo
{
	public partial class MainPage
	{
		internal Telerik.Windows.Controls.RadGridView RadGridView1;

		public void InitializeComponent()
		{
			System.Windows.Application.LoadComponent(this, new System.Uri("/MathToolBarDemo;component/MainPage.xaml", System.UriKind.Relative));
			this.RadGridView1 = (Telerik.Windows.Controls.RadGridView)this.FindName("RadGridView1");
		}
	}
}
