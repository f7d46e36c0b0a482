/*
 * Code-behind for the main window; the constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace DrawingInWPF
{
	/// <summary>
	/// Window1.xaml 的交互逻辑
	/// </summary>
	public partial class Window1 : Window
	{
		public Window1()
		{
			this.InitializeComponent();
		}
	}
}
