/*
 * Shows the allergen text of the current food menu as a small HTML page in a web view. The
 * constructor stores the page, builds the back command and starts Load_Alergens. Load_Alergens
 * copies the allergen text from the app engine's run-time food menu data into a private field on a
 * worker thread, then raises a change notice for the HTML source property. That property's getter
 * rebuilds the HTML on every read through GetHtmlContent, choosing its colours from the user's
 * dark mode setting. Errors are caught and logged through the app engine's TrackError rather than
 * thrown.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Xamarin.Forms;

namespace GARVETRA.UI.CustomerViewModels.FoodMenu
{
	public class CustomerFoodMenuAllergensViewModel : BaseViewModel, System.IDisposable
    {
        #region Constants, Data Types

        private const string CONST_ClassName = "CustomerFoodMenuAllergensViewModel";       //Sem pis meno triedy kvôli odchytávaniu chýb

        #endregion Constants, Data Types


        #region Private FIELDS

        //Commands
        private ICommand _BackCommand;

        //Other
        private ContentPage _Page;
        #endregion Private FIELDS


        #region Public PROPERTY

        //Commands
        public ICommand BackCommand { get => _BackCommand; private set { if (Equals(_BackCommand, value)) return; _BackCommand = value; OnPropertyChanged(nameof(BackCommand)); } }

        #endregion Public PROPERTY


        #region CONSTRUCTOR, DESTRUCTOR

        //CONSTRUCTOR
        public CustomerFoodMenuAllergensViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            // One try covers setup and load, so a failure in InitializeCommands skips the load and
            // is only logged; the object is still constructed.
            try
            {
                //Zapamätaj si inštanciu stránky
                _Page = u_Page;

                //Pridelenie Commands, KeyboardButtonCommands, ListaCommands
                InitializeCommands();

                // The returned task is not awaited, so the constructor returns before the text is
                // read; the UI sees the text only through the notice RefreshUI raises at the end
                // of the load.
                Load_Alergens();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Constructor: {ex.Message}.");
            }
        }
        #endregion CONSTRUCTOR, DESTRUCTOR


        #region DESTRUCTOR

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only the first call does anything; setting disposedValue turns later calls into no-ops,
        /// and the disposing flag is not consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                //Sem vlož uvolnenie managed state (managed objects).
                try
                {
                    //Disponovanie našich objektov

                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Dispose: {ex.Message}.");
                }

                disposedValue = true;
            }
        }

        // Tento kód pridáva správne implementovaný vzorec jednorazového odstránenia, pretože sa ním implementuje IDisposable.
        public void Dispose()
        {
            // Needitujte tento kód. Vložte vyčistiaci kód do Dispose(bool prekryteľný) vyššie.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion DESTRUCTOR



        #region PUBLIC Properties

        /// <summary>
        /// Null until the load finds food menu info, and an empty string rather than null once the
        /// HTML getter has run.
        /// </summary>
        public string FoodMenu_Allergens => prp_FoodMenu_Allergens;



        #region Lokálne PROMENNÉ:

        private string prp_FoodMenu_Allergens = null;


        #endregion Lokálne PROMENNÉ:


        /// <summary>
        /// A new source is built on each read, so every change notice picks up both the latest text
        /// and the current dark mode setting; on an exception it logs and returns null.
        /// </summary>
        public HtmlWebViewSource WebViewSource_FoodMenu_Allergens
        {
            get
            {
                try
                {
                    HtmlWebViewSource tmp_HtmlWebViewSource = new HtmlWebViewSource();

                    // A null text is stored back as an empty string, so the web view shows an
                    // empty styled page before the load finishes or when there is no food menu
                    // info.
                    if (prp_FoodMenu_Allergens == null) prp_FoodMenu_Allergens = string.Empty;

                    tmp_HtmlWebViewSource.Html = GetHtmlContent(prp_FoodMenu_Allergens);

                    return tmp_HtmlWebViewSource;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - WebViewSource_FoodMenu_Allergens: {ex.Message}.");
                }

                return null;
            }
        }



        #endregion PUBLIC Properties


        #region PRIVATE METHODS

        private void InitializeCommands()
        {
            BackCommand = new Command(async () => await GoBack());
        }
        /// <summary>
        /// The text is appended verbatim, so any markup in it renders as HTML. Example with dark
        /// mode off and text 'Gluten': &lt;html&gt;&lt;style&gt;body{background: white; color:
        /// black;}&lt;/style&gt;&lt;body&gt;&lt;p1&gt; Gluten
        /// &lt;/p1&gt;&lt;/body&gt;&lt;/html&gt;.
        /// </summary>
        private string GetHtmlContent(string u_ShowContent)
        {
            try
            {
                //Vytvor základ html dokumentu
                StringBuilder tmp_StringBuilder = new StringBuilder();

                tmp_StringBuilder.Append("<html><style>");

                // Only an explicit true selects the dark styles, which also colour the html
                // element so the whole view turns black.
                if (_AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode == true)
                {
                    tmp_StringBuilder.Append("html, body{background-color: black; color: white;}");
                }
                else
                {
                    tmp_StringBuilder.Append("body{background: white; color: black;}");
                }
                tmp_StringBuilder.Append("</style><body><p1> ");

                tmp_StringBuilder.Append(u_ShowContent);

                tmp_StringBuilder.Append(" </p1></body></html>");

                return tmp_StringBuilder.ToString();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GetHtmlContent: {ex.Message}.");
                // On failure the caller gets an empty string, so the web view shows a blank page.
                return string.Empty;
            }
        }



        #endregion PRIVATE METHODS


        #region PUBLIC METHODS

        public async Task GoBack()
        {
            try
            {
                await _AppEngine.GARVETRANavigation.GoBack(false);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }

        public Task Load_Alergens()
        {
            // Task.Run moves the read off the calling thread; IsRunning is true meanwhile and is
            // cleared in finally even when the read throws.
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    IsRunning = true;

                    // Without food menu info the field keeps its previous value, which is null at
                    // first.
                    if(_AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo != null)
                        prp_FoodMenu_Allergens = _AppEngine.RunTimeData.FoodMenuFeatures.FoodMenuInfo.Alergens;


                    //Refresh UI
                    RefreshUI();
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - Load_StockCardDetails: {ex.Message}.");
                }
                finally
                {
                    IsRunning = false;
                }
            });
        }

        /// <summary>
        /// Only the HTML source is notified; a binding to FoodMenu_Allergens gets no notice from
        /// here.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                //Tu je Zoznam properties ktoré ideš refreshovať

                OnPropertyChanged(nameof(WebViewSource_FoodMenu_Allergens));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI: {ex.Message}.");
            }
        }
        #endregion PUBLIC METHODS
    }
}
