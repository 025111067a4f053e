/*
 * Shows the detail of the stock card currently selected in the app engine's run-time data: name,
 * additional text, an HTML description and a flag for the nutrition block. The constructor only
 * stores the page and builds the commands; Load_StockCardDetails must be called separately. On a
 * worker thread it copies name and additional text from the selected card, has the stock card
 * features load the detail by the card's IDNum into the private detail field, takes its
 * description and raises change notices through RefreshUI. Back pops the stored page's navigation
 * stack, and the allergens command opens the food menu allergens page.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Input;
using Solletia.Basic.Exceptions;
using GARVETRA.AppEngine;
using GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses;
using Xamarin.Forms;

namespace GARVETRA.UI.CustomerViewModels.FoodMenu
{
	public class CustomerFoodMenuItemDetailViewModel : BaseViewModel, System.IDisposable
    {
        #region Constants, Data Types

        private const string CONST_ClassName = "CustomerFoodMenuItemDetailViewModel";       //Sem pis meno triedy kvôli odchytávaniu chýb

        #endregion Constants, Data Types


        #region Private FIELDS

        //Commands
        private ICommand _BackCommand;
        private ICommand _AllergensCommand;

        //Other
        private ContentPage _Page;
        #endregion Private FIELDS


        #region Public PROPERTY

        //Commands
        public ICommand BackCommand { get => _BackCommand; private set { if (Equals(_BackCommand, value)) return; _BackCommand = value; OnPropertyChanged(nameof(BackCommand)); } }
        public ICommand AllergensCommand { get => _AllergensCommand; private set { if (Equals(_AllergensCommand, value)) return; _AllergensCommand = value; OnPropertyChanged(nameof(AllergensCommand)); } }

        #endregion Public PROPERTY


        #region CONSTRUCTOR, DESTRUCTOR

        //CONSTRUCTOR
        public CustomerFoodMenuItemDetailViewModel(ContentPage u_Page, AppEngine.AppEngine u_AppEngine) : base(u_AppEngine, CONST_ClassName)
        {
            // Nothing is loaded here; the try guards only storing the page and building the
            // commands.
            try
            {
                //Zapamätaj si inštanciu stránky
                _Page = u_Page;

                //Pridelenie Commands, KeyboardButtonCommands, ListaCommands
                InitializeCommands();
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
        /// The first call with disposing true drops the detail reference; later calls return at
        /// once because disposedValue is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // The field is cleared directly, skipping the property setter, so no change
                    // notice is raised during disposal.
                    prp_StockCard_Detail = null;
                }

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



        #region Lokálne PROMENNÉ:

        private string prp_StockCard_Name = null;

        /// <summary>
        /// An equal reference returns early and raises nothing. A new value also notifies the
        /// nutrition flag, because that flag is computed from the detail.
        /// </summary>
        public cls_StockCardDetail StockCard_Detail
        {
            get => prp_StockCard_Detail;
            set
            {
                if (prp_StockCard_Detail == value) return;

                prp_StockCard_Detail = value;

                OnPropertyChanged(nameof(StockCard_IsVisibleNutrition));
                OnPropertyChanged(nameof(StockCard_Detail));
            }
        }
        private cls_StockCardDetail prp_StockCard_Detail = null;

        public string StockCard_Name => prp_StockCard_Name;

        private string prp_StockCard_TextAdditional = string.Empty;

        public string StockCard_TextAdditional => prp_StockCard_TextAdditional;

        private string prp_StockCard_Description = null;

        public string StockCard_Description => prp_StockCard_Description;

        /// <summary>
        /// True when a detail exists and has nutrition or allergen text. Example: Nutrition empty
        /// and Allergens 'milk' gives true; both null or empty gives false, as does a missing
        /// detail. If the check throws, the block is shown rather than hidden.
        /// </summary>
        public bool StockCard_IsVisibleNutrition
        {
            get
            {
                try
                {
                    if (StockCard_Detail is null) return false;

                    if (string.IsNullOrEmpty(StockCard_Detail.Nutrition) && string.IsNullOrEmpty(StockCard_Detail.Allergens)) return false;

                    return true;
                }
                catch (Exception)
                {
                    return true;
                }
            }
        }

        #endregion Lokálne PROMENNÉ:


        /// <summary>
        /// Built anew on each read from the run-time data's shared GetHtmlContent; a null
        /// description is stored back as an empty string first, and an exception is logged and
        /// yields null.
        /// </summary>
        public HtmlWebViewSource StockCard_Description_HtmlWebViewSource
        {
            get
            {
                try
                {
                    HtmlWebViewSource tmp_HtmlWebViewSource = new HtmlWebViewSource();

                    if (prp_StockCard_Description == null) prp_StockCard_Description = string.Empty;

                    tmp_HtmlWebViewSource.Html = _AppEngine.RunTimeData.GetHtmlContent(prp_StockCard_Description);

                    return tmp_HtmlWebViewSource;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - StockCard_Description_HtmlWebViewSource: {ex.Message}.");
                }

                return null;
            }
        }



        #endregion PUBLIC Properties


        #region PRIVATE METHODS

        private void InitializeCommands()
        {
            BackCommand = new Command(async () => await GoBack());
            // The command does not observe the task, so navigation failures are caught and logged
            // inside the lambda.
            AllergensCommand = new Command(async () =>
            {
                try
                {
                    await _AppEngine.GARVETRANavigation.GoPage(AppNavigation.enm_GARVETRA_PageNumbers.FoodMenuAlergens, false);
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - AllergensCommand: {ex.Message}.");
                }
            });



        }





        #endregion PRIVATE METHODS


        #region PUBLIC METHODS

        /// <summary>
        /// Precondition: StockCard_Selected must be set, since its Name, TextAdditional and IDNum
        /// are read directly.
        /// </summary>
        public Task Load_StockCardDetails()
        {
            return Task.Run(() =>
            {
                try
                {
                    ZalvonoException myEx = ZalvonoException.GetDefault();

                    IsRunning = true;


                    prp_StockCard_Name = _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.Name;
                    prp_StockCard_TextAdditional = _AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.TextAdditional;
                    // The name is notified before the detail lookup runs, so the header can show
                    // early; RefreshUI notifies it again later.
                    OnPropertyChanged(nameof(StockCard_Name));

                    //Na serveri vyhľadaj StockCardDetail
                    myEx = _AppEngine.RunTimeData.StockCardsFeatures.LoadStokCardDetail(_AppEngine.RunTimeData.StockCardsFeatures.StockCard_Selected.IDNum, ref prp_StockCard_Detail);

                    // The detail field was filled through the lookup's ref argument above; its
                    // description feeds the HTML web view source.
                    prp_StockCard_Description = prp_StockCard_Detail.Description;


                    //Refresh UI
                    RefreshUI();

                    // A failed lookup is reported after the refresh, queued to the main thread
                    // because this runs inside Task.Run and DisplayAlert is a UI call.
                    if (!myEx.Result) Device.BeginInvokeOnMainThread(async () =>
                    {
                        await _Page.DisplayAlert("GARVETRA", myEx.Message, "OK");
                    });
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
        /// Called after the load has set the fields; the plain StockCard_Description is not
        /// notified here, only its HTML wrapper.
        /// </summary>
        public void RefreshUI()
        {
            try
            {
                //Tu je Zoznam properties ktoré ideš refreshovať
                OnPropertyChanged(nameof(StockCard_Name));
                OnPropertyChanged(nameof(StockCard_TextAdditional));

                OnPropertyChanged(nameof(StockCard_Detail));
                OnPropertyChanged(nameof(StockCard_Description_HtmlWebViewSource));

                OnPropertyChanged(nameof(StockCard_IsVisibleNutrition));
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - RefreshUI: {ex.Message}.");
            }
        }

        public async Task GoBack()
        {
            try
            {
                // Pops the stored page's own navigation stack instead of going through the app
                // engine's navigation service.
                await _Page.Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, $"{CONST_ClassName} - GoBack: {ex.Message}.");
            }
        }
        #endregion PUBLIC METHODS
    }
}
