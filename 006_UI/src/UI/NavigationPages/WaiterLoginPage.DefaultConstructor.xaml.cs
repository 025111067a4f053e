/*
 * Code-behind for the waiter login page; its parameterless constructor only loads the compiled
 * XAML.
 */
using GARVETRA.UI.ViewModels;
using GARVETRA.UI.WaiterPages.WaiterLogin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.NavigationPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WaiterLoginPage : ContentPage
	{
		public WaiterLoginPage()
		{
			InitializeComponent();
		}
	}
}
