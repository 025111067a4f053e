/*
 * Waiter tabbed page that hosts five child pages in fixed order: tables, categories, food menu,
 * bill and payment. Each tab gets a title from resources, except the food menu, which uses a fixed
 * text, and an icon drawn as a glyph from the GarvetraFont font. It subscribes to
 * RunTimeData.DataChanges and reacts to two events. A refresh request removes, disposes and
 * recreates all children so titles are read again from the resources, and a dispose request
 * disposes the whole page. Dispose removes and disposes the children and unsubscribes from
 * DataChanges, which otherwise keeps a reference to this page.
 */
using GARVETRA.AppEngine;
using static GARVETRA.AppEngine.RunTimeData;
using GARVETRA.Resources.Language;
using GARVETRA.UI.WaiterPages.Bill;
using GARVETRA.UI.WaiterPages.CategoryMenu;
using GARVETRA.UI.WaiterPages.FoodMenu;
using GARVETRA.UI.WaiterPages.Tables;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.NavigationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class WaiterTabbedPage : Xamarin.Forms.TabbedPage, IDisposable
    {
        #region Constructors
        private const string CONST_ClassName = "WaiterTabbedPage";

        private AppEngine.AppEngine _AppEngine;                                                     //if we want to use GARVETRA AppEngine

        /// <summary>
        /// One field per child page: Create fills them, z_ClearContent disposes them and sets them
        /// to null, and z_RemovePages uses them to find the pages in Children.
        /// </summary>
        private WaiterTablesPage _WaiterTablesPage;
        private WaiterCategoryCarouselPage _WaiterCategoryCarouselPage;
        private WaiterFoodMenuPage _WaiterFoodMenuPage;
        private WaiterBillPage _WaiterBillPage;
        private WaiterPaymentPage _WaiterPaymentPage;

        /// <summary>
        /// Public class construcotr
        /// </summary>
        public WaiterTabbedPage(AppEngine.AppEngine u_AppEngine)
        {
            InitializeComponent();

            // The engine must be stored before Create, which passes it to every child page. The
            // DataChanges handler is attached only after Create, so a refresh event cannot arrive
            // before the first children exist.
            _AppEngine = u_AppEngine;

            //Set Settings
            if (Device.RuntimePlatform == Device.Android)
            {
                // On Android, tabs cannot be changed by swiping and switching between them is not
                // animated.
                this.On<Android>().SetIsSwipePagingEnabled(false);
                this.On<Android>().SetIsSmoothScrollEnabled(false);
            }

            //Create
            Create();

            //Register Events
            _AppEngine.RunTimeData.DataChanges += eh_DataChanges;

        }

        /// <summary>
        /// Create
        /// </summary>
        private void Create()
        {
            // Titles and icons are set through fixed indexes 0 to 4, so Children must be empty
            // when Create starts; z_Recreate ensures this by removing the five pages first. If one
            // page constructor throws, the later pages are not added and the catch logs the error.
            try
            {
                //Now we need to set children values again
                _WaiterTablesPage = new WaiterTablesPage(_AppEngine);
                this.Children.Add(_WaiterTablesPage);
                this.Children[0].Title = AppResources.lbl_Tables;
                // A new FontImageSource is made for every tab so each child keeps its own icon
                // object; the Glyph string picks the character drawn from the custom font.
                FontImageSource u_FileImageSource = new FontImageSource();
                u_FileImageSource.FontFamily = "GarvetraFont";
                u_FileImageSource.Glyph = "1";
                this.Children[0].IconImageSource = u_FileImageSource;

                _WaiterCategoryCarouselPage = new WaiterCategoryCarouselPage(_AppEngine);
                this.Children.Add(_WaiterCategoryCarouselPage);
                this.Children[1].Title = AppResources.lbl_Categories;
                u_FileImageSource = new FontImageSource();
                u_FileImageSource.FontFamily = "GarvetraFont";
                u_FileImageSource.Glyph = "2";
                this.Children[1].IconImageSource = u_FileImageSource;

                _WaiterFoodMenuPage = new WaiterFoodMenuPage(_AppEngine);
                this.Children.Add(_WaiterFoodMenuPage);
                // The food menu tab title is a fixed string, not taken from AppResources.
                this.Children[2].Title = "eMenu";
                u_FileImageSource = new FontImageSource();
                u_FileImageSource.FontFamily = "GarvetraFont";
                u_FileImageSource.Glyph = "3";
                this.Children[2].IconImageSource = u_FileImageSource;

                _WaiterBillPage = new WaiterBillPage(_AppEngine);
                this.Children.Add(_WaiterBillPage);
                this.Children[3].Title = AppResources.lbl_Bill;
                u_FileImageSource = new FontImageSource();
                u_FileImageSource.FontFamily = "GarvetraFont";
                u_FileImageSource.Glyph = "4";                  //4 = Scan Image
                this.Children[3].IconImageSource = u_FileImageSource;

                _WaiterPaymentPage = new WaiterPaymentPage(_AppEngine);
                this.Children.Add(_WaiterPaymentPage);
                this.Children[4].Title = AppResources.lbl_Payment;
                u_FileImageSource = new FontImageSource();
                u_FileImageSource.FontFamily = "GarvetraFont";
                u_FileImageSource.Glyph = "5";                  //5 = Payment Image
                this.Children[4].IconImageSource = u_FileImageSource;
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Create: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        /// <summary>
        /// z_Recreate
        /// </summary>
        private void z_Recreate()
        {
            try
            {
                // Pages are removed from the tab bar before they are disposed, so Children never
                // holds a disposed page; Create then builds fresh pages and reads the titles from
                // AppResources again.
                z_RemovePages();
                z_ClearContent();

                //Now we need to set children values again
                //Bug fix, Wen we stay on this view and change language, on the second opening, no information is displayed
                Create();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Recreate: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        /// <summary>
        /// z_RemovePages
        /// </summary>
        private void z_RemovePages()
        {
            try
            {
                //Remove all pages
                Children.Remove(_WaiterTablesPage);
                Children.Remove(_WaiterCategoryCarouselPage);
                Children.Remove(_WaiterFoodMenuPage);
                Children.Remove(_WaiterBillPage);
                Children.Remove(_WaiterPaymentPage);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_RemovePages: {1}.", CONST_ClassName, ex.Message), true);
            }
        }
        /// <summary>
        /// z_ClearContent
        /// </summary>
        private void z_ClearContent()
        {
            try
            {
                //Reset Pages
                if (_WaiterTablesPage != null)
                {
                    // Each page is disposed and its field set to null; the null checks make a
                    // second call skip pages already released.
                    _WaiterTablesPage.Dispose();
                    _WaiterTablesPage = null;
                }

                if (_WaiterCategoryCarouselPage != null)
                {
                    _WaiterCategoryCarouselPage.Dispose();
                    _WaiterCategoryCarouselPage = null;
                }

                if (_WaiterFoodMenuPage != null)
                {
                    _WaiterFoodMenuPage.Dispose();
                    _WaiterFoodMenuPage = null;
                }

                if (_WaiterBillPage != null)
                {
                    _WaiterBillPage.Dispose();
                    _WaiterBillPage = null;
                }

                if (_WaiterPaymentPage != null)
                {
                    _WaiterPaymentPage.Dispose();
                    _WaiterPaymentPage = null;
                }
                // A full garbage collection is forced once all five references are dropped.
                GC.Collect();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_ClearContent: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Data Changed Event Region
        /// </summary>
        private void eh_DataChanges(GARVETRA.AppEngine.RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                // Any other DataChangeEvidence value is ignored by this page.
                if (DataChangesEventArgs.DataChangeEvidence == GARVETRA.AppEngine.RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_WaiterTabbedPage)
                {
                    z_Recreate();
                }
                else if (DataChangesEventArgs.DataChangeEvidence == GARVETRA.AppEngine.RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_WaiterTabbedPage)
                {
                    // Disposing from inside the handler also detaches this handler from
                    // DataChanges; disposedValue makes a repeated dispose request do nothing.
                    Dispose();
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, ex.Message), true);
            }
        }

        #endregion

        #region IDisposable Support

        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    // Each step has its own empty catch, so a failure while removing pages does
                    // not stop disposing them, and neither failure stops the event from being
                    // detached.
                    if (disposing)
                    {
                        // Remove all pages
                        try
                        {
                            z_RemovePages();
                        }
                        catch (Exception)
                        { }

                        try
                        {
                            z_ClearContent();
                        }
                        catch (Exception)
                        { }

                    }

                    //Deregister Events
                    _AppEngine.RunTimeData.DataChanges -= eh_DataChanges;
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message), true);
                }

                // Set even when cleanup threw, so a failed dispose is not retried.
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
