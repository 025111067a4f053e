/*
 * Builds the customer-facing tabbed page as five tabs whose info and payment tabs depend on the
 * configured cash-register web-service mode, while the category, food-menu and bill tabs are the
 * same in both modes. The constructor fills the tabs through Create and then subscribes to the
 * runtime data-change event. That event can tear down and rebuild all tabs, or dispose the whole
 * page. Tear-down first takes pages out of Children, then disposes and nulls each page field, so
 * Create always starts from an empty tab list and null fields. Dispose unsubscribes the handler
 * and runs its work once, guarded by a flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerPages.CategoryMenu;
using GARVETRA.UI.CustomerPages.FoodMenu;
using GARVETRA.UI.CustomerPages.Bill;
using GARVETRA.UI.DeliveryPages.CompanyInfo;
using GARVETRA.UI.DeliveryPages.Bill;
using GARVETRA.Resources.Language;
using GARVETRA.UI.CustomerPages.CompanyInfo;
using GARVETRA.AppEngine.AppConfiguration;

namespace GARVETRA.UI.NavigationPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerTabbedPage : TabbedPage, IDisposable
    {
        #region CONSTANTS
        /// <summary>
        /// Prefix for every TrackError message, so logged errors show which page and method failed.
        /// </summary>
        private const String CONST_ClassName = "CustomerTabbedPage";
        #endregion

        #region MEMBERS
        private AppEngine.AppEngine _AppEngine;

        /// <summary>
        /// After a build, only one info/payment pair is non-null: the delivery pair in
        /// Menu_FoodDelivery mode, the customer pair otherwise; z_ClearContent nulls both pairs
        /// before each rebuild.
        /// </summary>
        private DeliveryCompanyInfoPage _DeliveryCompanyInfoPage;
        private CustomerCategoryMenuPage _CustomerCategoryMenuPage;
        private CustomerFoodMenuPage _CustomerFoodMenuPage;
        private CustomerBillPage _CustomerBillPage;
        private DeliveryPaymentWelcomePage _DeliveryPaymentWelcomePage;

        private CustomerCompanyInfoPage _CustomerCompanyInfoPage;
        private CustomerPaymentWelcomePage _CustomerPaymentWelcomePage;
        #endregion

        #region CONSTRUCTORS
        public CustomerTabbedPage(AppEngine.AppEngine u_AppEngine)
        {
            InitializeComponent();

            _AppEngine = u_AppEngine;

            // Android only: tab colours are set and swipe and smooth-scroll paging are turned off,
            // so tabs change only when the user taps them.
            if (Device.RuntimePlatform == Device.Android)
            {
                UnselectedTabColor = Color.Gray;
                SelectedTabColor = Color.FromRgb(128, 128, 255);                

                Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(this.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
                Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetIsSmoothScrollEnabled(this.On<Xamarin.Forms.PlatformConfiguration.Android>(), false);
            }

            // Tabs are built before subscribing, so a refresh event cannot start a rebuild before
            // the first set of pages exists.
            Create();

            // RunTimeData holds a reference to this page through the handler until Dispose removes
            // it; removing with a new delegate works because delegates with the same target and
            // method compare equal.
            _AppEngine.RunTimeData.DataChanges += new RunTimeData.DataChangesEventHandler(eh_DataChanges);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// The fixed indexes 0 to 4 assume Children is empty on entry, which z_Recreate ensures; if
        /// a page constructor throws, the error is logged and the page keeps only the tabs added
        /// before it.
        /// </summary>
        private void Create()
        {
            try
            {
                // Menu_FoodDelivery selects the delivery info and payment pages; any other mode
                // gets the customer versions, and both branches give the same tab order, titles
                // and glyphs.
                if (_AppEngine.AppConfigurationGARVETRA.CashRegisterWebServiceMode == AppConfigurationGARVETRA.enm_CashRegisterWebServiceMode.Menu_FoodDelivery)
                {
                    #region DELIVERY
                    _DeliveryCompanyInfoPage = new DeliveryCompanyInfoPage(_AppEngine);
                    Children.Add(_DeliveryCompanyInfoPage);
                    // "Info" and "eMenu" are fixed strings, while the other titles come from
                    // AppResources and follow the app language.
                    Children[0].Title = "Info";
                    Children[0].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph="6"};

                    _CustomerCategoryMenuPage = new CustomerCategoryMenuPage(_AppEngine);
                    Children.Add(_CustomerCategoryMenuPage);
                    Children[1].Title = AppResources.lbl_Categories;
                    Children[1].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "2" };

                    _CustomerFoodMenuPage = new CustomerFoodMenuPage(_AppEngine);
                    Children.Add(_CustomerFoodMenuPage);
                    Children[2].Title = "eMenu";
                    Children[2].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "3" };

                    _CustomerBillPage = new CustomerBillPage(_AppEngine);
                    Children.Add(_CustomerBillPage);
                    Children[3].Title = AppResources.lbl_Bill;
                    Children[3].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "4" };

                    _DeliveryPaymentWelcomePage = new DeliveryPaymentWelcomePage(_AppEngine);
                    Children.Add(_DeliveryPaymentWelcomePage);
                    Children[4].Title = AppResources.lbl_Payment;
                    Children[4].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph="5"};
                    #endregion
                }
                else
                {
                    #region CUSTOMER
                    _CustomerCompanyInfoPage = new CustomerCompanyInfoPage(_AppEngine);
                    Children.Add(_CustomerCompanyInfoPage);
                    Children[0].Title = "Info";
                    Children[0].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "6" };

                    _CustomerCategoryMenuPage = new CustomerCategoryMenuPage(_AppEngine);
                    Children.Add(_CustomerCategoryMenuPage);
                    Children[1].Title = AppResources.lbl_Categories;
                    Children[1].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "2" };

                    _CustomerFoodMenuPage = new CustomerFoodMenuPage(_AppEngine);
                    Children.Add(_CustomerFoodMenuPage);
                    Children[2].Title = "eMenu";
                    Children[2].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "3" };

                    _CustomerBillPage = new CustomerBillPage(_AppEngine);
                    Children.Add(_CustomerBillPage);
                    Children[3].Title = AppResources.lbl_Bill;
                    Children[3].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "4" };

                    _CustomerPaymentWelcomePage = new CustomerPaymentWelcomePage(_AppEngine);
                    Children.Add(_CustomerPaymentWelcomePage);
                    Children[4].Title = AppResources.lbl_Payment;
                    Children[4].IconImageSource = new FontImageSource { FontFamily = "GarvetraFont", Glyph = "5" };
                    #endregion
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Create: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Order matters: pages must leave Children before they are disposed, and the fields must
        /// be null before Create assigns new instances and indexes from 0 again.
        /// </summary>
        private void z_Recreate()
        {
            try
            {
                z_RemovePages();
                z_ClearContent();

                Create();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Recreate: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Mode-specific pages are checked because only one pair exists at a time; the three shared
        /// pages are removed without a check since both modes create them.
        /// </summary>
        private void z_RemovePages()
        {
            try
            {
                if (_DeliveryCompanyInfoPage != null && Children.Contains(_DeliveryCompanyInfoPage))
                {
                    Children.Remove(_DeliveryCompanyInfoPage);
                }
                if (_DeliveryPaymentWelcomePage != null && Children.Contains(_DeliveryPaymentWelcomePage))
                {
                    Children.Remove(_DeliveryPaymentWelcomePage);
                }
                if (_CustomerCompanyInfoPage != null && Children.Contains(_CustomerCompanyInfoPage))
                {
                    Children.Remove(_CustomerCompanyInfoPage);
                }
                if (_CustomerPaymentWelcomePage != null && Children.Contains(_CustomerPaymentWelcomePage))
                {
                    Children.Remove(_CustomerPaymentWelcomePage);
                }

                // These three are removed without a null check.
                Children.Remove(_CustomerCategoryMenuPage);
                Children.Remove(_CustomerFoodMenuPage);
                Children.Remove(_CustomerBillPage);
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_RemovePages: {1}.", CONST_ClassName, ex.Message));
            }
        }

        /// <summary>
        /// Each page is disposed and its field set to null, so a later Dispose or rebuild skips
        /// pages that are already gone; GC.Collect then forces a collection right away.
        /// </summary>
        private void z_ClearContent()
        {
            try
            {
                if (_DeliveryCompanyInfoPage != null)
                {
                    _DeliveryCompanyInfoPage.Dispose();
                    _DeliveryCompanyInfoPage = null;
                }
                if (_CustomerCategoryMenuPage != null)
                {
                    _CustomerCategoryMenuPage.Dispose();
                    _CustomerCategoryMenuPage = null;
                }
                if (_CustomerFoodMenuPage != null)
                {
                    _CustomerFoodMenuPage.Dispose();
                    _CustomerFoodMenuPage = null;
                }
                if (_CustomerBillPage != null)
                {
                    _CustomerBillPage.Dispose();
                    _CustomerBillPage = null;
                }
                if (_DeliveryPaymentWelcomePage != null)
                {
                    _DeliveryPaymentWelcomePage.Dispose();
                    _DeliveryPaymentWelcomePage = null;
                }
                if (_CustomerCompanyInfoPage != null)
                {
                    _CustomerCompanyInfoPage.Dispose();
                    _CustomerCompanyInfoPage = null;
                }
                if (_CustomerPaymentWelcomePage != null)
                {
                    _CustomerPaymentWelcomePage.Dispose();
                    _CustomerPaymentWelcomePage = null;
                }

                GC.Collect();
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - z_ClearContent: {1}.", CONST_ClassName, ex.Message));
            }
        }
        #endregion

        #region EVENT_HANDLEs
        /// <summary>
        /// The two checks are independent, so an event that asks for a refresh rebuilds the tabs,
        /// and one that asks for disposal releases the whole page.
        /// </summary>
        private void eh_DataChanges(RunTimeData.cls_DataChangesEventArgs DataChangesEventArgs)
        {
            try
            {
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Refresh_CustomerTabbedPage)
                {
                    z_Recreate();
                }
                // After this Dispose the handler is unsubscribed, so later refresh events no
                // longer reach this page.
                if (DataChangesEventArgs.DataChangeEvidence == RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.Dispose_CustomerTabbedPage)
                {
                    Dispose();
                }
            }
            catch (Exception ex)
            {
                _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - eh_DataChanges: {1}.", CONST_ClassName, ex.Message));
            }
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Pages are torn down only when disposing is true; the event handler is removed in both
        /// cases.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    if (disposing)
                    {
                        z_RemovePages();
                        z_ClearContent();
                    }                    

                    // If teardown throws, the exception is logged and skips this line, so the
                    // handler stays subscribed.
                    _AppEngine.RunTimeData.DataChanges -= new RunTimeData.DataChangesEventHandler(eh_DataChanges);                    
                }
                catch (Exception ex)
                {
                    _AppEngine.TrackError(ex, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, ex.Message));
                }

                // Set even after a logged exception, so a second Dispose call does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The page is already cleaned up, so the runtime is told not to run a finalizer for
            // it.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
