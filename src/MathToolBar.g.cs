// Loads MathToolBar.xaml as the Silverlight build generated it: the elements and the named fields that the code reads.
namespace MathToolBarDemo
{
	public partial class MathToolBar
	{
		internal System.Windows.Controls.TextBlock caption;
		internal System.Windows.Controls.TextBox textboxResult;

		public void InitializeComponent()
		{
			System.Windows.Application.LoadComponent(this, new System.Uri("/MathToolBarDemo;component/MathToolBar.xaml", System.UriKind.Relative));
			this.caption = (System.Windows.Controls.TextBlock)this.FindName("caption");
			this.textboxResult = (System.Windows.Controls.TextBox)this.FindName("textboxResult");
		}
	}
}
