/*
 * Page for the customer QR-code scan screen. The constructor gives the app engine this page's
 * Navigation, then builds the view model from the page and the engine and makes it the binding
 * context. Each time the page appears, it refreshes the view model and reuses the combo-box
 * handler so the flag image matches the selected language. Exceptions are logged through the
 * engine's TrackError instead of being rethrown.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.NavigationViewModel;
using Syncfusion.XForms.ComboBox;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.NavigationPages
   {
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class CustomerScanQRCodePage : ContentPage
      {      
      #region Constructor

      public CustomerScanQRCodePage(GARVETRA.AppEngine.AppEngine u_AppEngine)
         {
         InitializeComponent();

         try
            {      
            u_AppEngine.GARVETRANavigation.Navigation = Navigation;  
            
            _AppEngine = u_AppEngine;
            _CustomerScanQRCodeViewModel = new CustomerScanQRCodeViewModel(this, u_AppEngine);
            BindingContext = _CustomerScanQRCodeViewModel;
                        
            }
         catch(Exception ex)
            {
            _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, ex.Message), true);
            }
         }
      #endregion
      protected override void OnAppearing()
         {
         base.OnAppearing();
         try
            {
            _CustomerScanQRCodeViewModel.RefreshUI();
            // The handler ignores its arguments and reads only the view model, so passing nulls
            // syncs the flag after RefreshUI.
            SfComboBox_SelectionChanged(null, null);
            }
         catch (Exception exception)
            {
            _AppEngine.TrackError(exception, TraceEventType.Error, 3, "OnAppearing - " + exception.Message + ".", true);
            }
         }
      protected override bool OnBackButtonPressed()
         {
         // Returning true stops the default back handling, and the pop is queued on the main
         // thread instead.
         Device.BeginInvokeOnMainThread(async () =>
         {
            if (Navigation.NavigationStack.Count > 0)
               {
               await Navigation.PopAsync();
               }
         });
         return true;
         }
      private void SfComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
         {
         try
            {
            // If SelectedLanguage is null, the exception is caught and logged, and the flag is
            // left unchanged.
            Flag.Source = _CustomerScanQRCodeViewModel.SelectedLanguage.Flag;
            }
         catch(Exception ex)
            {
            _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - SfComboBox_SelectionChanged: {1}.", CONST_ClassName, ex.Message), true);
            }         
         }
      #region Fields

      /// <summary>
      /// Used as the prefix of logged error messages.
      /// </summary>
      const string CONST_ClassName = "WelcomePage";

      GARVETRA.AppEngine.AppEngine _AppEngine;
		GARVETRA.UI.NavigationViewModel.CustomerScanQRCodeViewModel _CustomerScanQRCodeViewModel;
		#endregion

   }
   }
