/*
 * View model for a menu item detail page that offers a single back command, which pops the hosting
 * page off its navigation stack. The constructor stores the page before it creates the command,
 * because GoBack reads that page when the command runs.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using Solletia.CrashAnalytics;
using Xamarin.Forms;

namespace GARVETRA.UI.WaiterViewModels.FoodMenu
{
    class MenuItemDetailViewModel : BaseViewModel
    {
        #region Constants
        const string CONST_ClassName = "MenuItemDetailViewModel";
        #endregion

        #region Commands
        /// <summary>
        /// The setter is private, so only InitializeCommands assigns it. Assigning the same
        /// reference again is ignored, so no change notification is raised.
        /// </summary>
        public ICommand BackCommand
        {
            get { return _BackCommand; }
            private set
            {
                
                if (Equals(_BackCommand, value))
                    return;

                _BackCommand = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Data Members
        private ICommand _BackCommand;

        private ContentPage _Page;
        #endregion
        
        #region Functions

        /// <summary>
        /// Failures while storing the page or creating the command are logged through the app
        /// engine at error level with code 3 rather than thrown, so the view model is still
        /// constructed.
        /// </summary>
        public MenuItemDetailViewModel(ContentPage u_Page, GARVETRA.AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            try
            {
               
                _Page = u_Page;
                InitializeCommands();
            }
            catch (Exception myEx)
            {
                this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - Constructor: {myEx.Message}.");
            }
        }

        private void InitializeCommands()
        {
            try
            {

                this.BackCommand = new Command(async () =>
                {
                    await this.GoBack();
                });
            }
            catch (Exception myEx)
            {
                this._AppEngine.TrackError(myEx,TraceEventType.Error,3,$"{CONST_ClassName} - InitializeCommands: {myEx.Message}.");
            }
        }

        /// <summary>
        /// Uses the default animated pop of the page's own navigation stack.
        /// </summary>
        async public Task GoBack()
        {
            await this._Page.Navigation.PopAsync();
        }
        #endregion
    }
}
