/*
 * Builds the waiter's table overview from the runtime data: one cls_WaiterTable for each open-bill
 * definition, holding copies of the bills assigned to it, and one extra table for each bill
 * without a definition (a direct order). GenerateTables rebuilds the whole list on every call. It
 * replaces Tables and raises the LoadTables data-change event only when forced or when the count
 * of open bills or their latest update time has changed. GetZones, GetTables and the count and
 * sub-name helpers then read that list. cls_WaiterTable works out its display values from its
 * bills and raises PropertyChanged for bindings.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Xamarin.Forms;
using GARVETRA.AppEngine.AppConfiguration;
using Syncfusion.ListView.XForms;
using Xamarin.Essentials;
using static GARVETRA.AppEngine.AppConfiguration.AppConfigurationGARVETRA;
using Solletia.Basic;

namespace GARVETRA.AppEngine.AppEngineClasses.RunTimeDataClasses
{
    public class WaiterTablesFeatures : IDisposable
    {
        #region ClassName
        private const string CONST_ClassName = "TablesFeatures";
        /// <summary>
        /// Zone name given to every direct-order table; GetZones and GetTables also match on it, so
        /// all three must use the same text.
        /// </summary>
        private const string CONST_TEXT_ZONENAME_DIRECTORDER = "Priame objednávky";
        /// <summary>
        /// Pseudo-zone offered when no table has a zone; GetTables answers it with every table that
        /// has a definition.
        /// </summary>
        private const string CONST_TEXT_ZONENAME_ALLZONES = "Všetky zóny";
        #endregion

        #region Properties Local
        private AppEngine prp_AppEngine;
        private ObservableCollection<cls_WaiterTable> prp_Tables;
        #endregion

        #region Properties Get and Set - AppData
        public AppEngine AppEngine
        {
            get { return prp_AppEngine; }
        }
        #endregion

        #region Properties Get and Set
        public ObservableCollection<cls_WaiterTable> Tables
        {
            get { return prp_Tables; }
        }
        #endregion

        #region Constructor
        public WaiterTablesFeatures(AppEngine u_AppEngine)
        {
            try
            {
                prp_AppEngine = u_AppEngine;
                prp_Tables = new ObservableCollection<cls_WaiterTable>();
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - Constructor error: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion

        #region GenerateTables

        /// <summary>
        /// Change detection between GenerateTables calls: the latest bill update time and the bill
        /// count seen on the previous run.
        /// </summary>
        private DateTime lc_BillOpenDateTimeLastUpdate;
        private int lc_BillsOpenCount;

        /// <summary>
        /// Builds a complete temporary list first and publishes it only at the end, so Tables is
        /// never seen half-built. Bills are cloned into each table, so later changes to the runtime
        /// bills show up only after the next rebuild. Pass true to publish and raise the event even
        /// when nothing has changed.
        /// </summary>
        public void GenerateTables(bool u_AlwaysRefreshUI)
        {
            try
            {
                // Get temp collection of tables
                ObservableCollection<cls_WaiterTable> tempTables = new ObservableCollection<cls_WaiterTable>();

                // Load open tables definitions
                foreach (BillsOpenDefinitionFeatures.cls_BillOpenDefinition oObj in AppEngine.RunTimeData.BillOpenDefinitionFeatures.Items)
                {
                    cls_WaiterTable p_WaiterTable = new cls_WaiterTable(AppEngine);
                    p_WaiterTable.BillOpenDefinition = oObj.Clone();
                    foreach (cls_BillOpen oBill in AppEngine.RunTimeData.BillsOpenFeatures.BillsOpen)
                    {
                        // A bill whose definition id matches no definition gets no table in this
                        // loop; only bills with id 0 get one below.
                        if (oBill.IDNumBillOpenDefinition == oObj.IDNum)
                        {
                            p_WaiterTable.BillsOpen.Add(oBill.Clone());
                        }
                    }
                    tempTables.Add(p_WaiterTable);
                }

                // Load directOrders
                foreach (cls_BillOpen oBill in AppEngine.RunTimeData.BillsOpenFeatures.BillsOpen)
                {
                    // Id 0 marks a bill with no table definition; each such bill becomes its own
                    // table with its own default definition.
                    if (oBill.IDNumBillOpenDefinition == 0)
                    {
                        cls_WaiterTable p_WaiterTable = new cls_WaiterTable(AppEngine);
                        p_WaiterTable.BillOpenDefinition.Name = oBill.SubBillName;
                        if (string.IsNullOrEmpty(p_WaiterTable.BillOpenDefinition.Name))
                        {
                            // The sub-bill name is preferred as the table name; the bill's name is
                            // used when the sub-bill name is null or empty.
                            p_WaiterTable.BillOpenDefinition.Name = oBill.Name;
                        }
                        p_WaiterTable.BillOpenDefinition.Zone = CONST_TEXT_ZONENAME_DIRECTORDER;
                        p_WaiterTable.BillsOpen.Add(oBill.Clone());
                        tempTables.Add(p_WaiterTable);
                    }
                }

                // Get DateTime last update
                DateTime p_DateTimeLastUpdate = new DateTime();
                p_DateTimeLastUpdate = AppEngine.RunTimeData.BillsOpenFeatures.GetMaxDateTimeLastUpdate();

                // Refresh UI particular tables and whole UI data
                if (u_AlwaysRefreshUI || ((lc_BillsOpenCount != AppEngine.RunTimeData.BillsOpenFeatures.BillsOpen.Count || p_DateTimeLastUpdate != lc_BillOpenDateTimeLastUpdate)))
                {
                    // Refresh data array
                    lock (prp_Tables)
                    {
                        // The field reference is swapped rather than the old collection being
                        // edited, so code still holding the previous collection keeps the old data
                        // and has to read Tables again after the event.
                        prp_Tables = tempTables;
                    }

                    try
                    {
                        // An exception thrown by an event handler is ignored, so the cached values
                        // below are still updated.
                        AppEngine.RunTimeData.OnDataChanges(new RunTimeData.cls_DataChangesEventArgs(RunTimeData.cls_DataChangesEventArgs.enm_DataChangeEvidence.LoadTables));
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // Save fields for change evaluation
                lc_BillOpenDateTimeLastUpdate = p_DateTimeLastUpdate;
                lc_BillsOpenCount = AppEngine.RunTimeData.BillsOpenFeatures.BillsOpen.Count;
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - GenerateTables error: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion

        #region GetTables

        /// <summary>
        /// Returns a new collection holding the same table objects. The zone name selects the
        /// tables: the all-zones name gives every table whose definition id is not 0, the
        /// direct-order name gives every table whose id is 0, and any other name gives the tables
        /// with exactly that zone.
        /// </summary>
        public ObservableCollection<cls_WaiterTable> GetTables(string u_ZoneName)
        {
            ObservableCollection<cls_WaiterTable> p_TablesOut = new ObservableCollection<cls_WaiterTable>();

            try
            {
                foreach (cls_WaiterTable oTable in Tables)
                {
                    if (u_ZoneName == CONST_TEXT_ZONENAME_ALLZONES && oTable.BillOpenDefinition.IDNum != 0)
                    {
                        p_TablesOut.Add(oTable);
                    }
                    else if (u_ZoneName == CONST_TEXT_ZONENAME_DIRECTORDER && oTable.BillOpenDefinition.IDNum == 0)
                    {
                        // Set color UI for direct orders
                        if (oTable.Color == default(System.Drawing.Color))
                        {
                            if (oTable.BillOpenDefinition != null)
                            {
                                if (AppEngine.AppConfigurationGARVETRA.UserSettings.DarkMode)
                                    oTable.BillOpenDefinition.Color = System.Drawing.Color.MediumPurple;
                                else
                                    oTable.BillOpenDefinition.Color = System.Drawing.Color.MediumPurple;
                            }
                            oTable.Show_TableNumber = false;
                        }
                        p_TablesOut.Add(oTable);
                    }
                    else if (u_ZoneName == oTable.BillOpenDefinition.Zone)
                    {
                        p_TablesOut.Add(oTable);
                    }
                }
                return p_TablesOut;
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - GetTables error: {1}.", CONST_ClassName, ex.Message);
                return p_TablesOut;
            }
        }

        /// <summary>
        /// Distinct non-blank zones in the order they first appear, then the all-zones entry if
        /// none was found, then the direct-order entry if it is still missing. Example: zones Bar,
        /// Terrace, Bar plus one direct order give Bar, Terrace and the direct-order zone; tables
        /// with no zones give the all-zones and direct-order entries.
        /// </summary>
        public ObservableCollection<string> GetZones()
        {
            ObservableCollection<string> p_ListOut = new ObservableCollection<string>();
            try
            {
                // Check conditions
                if (Tables.Count == 0)
                {
                    // With no tables at all the list is empty, and even the direct-order zone is
                    // not offered.
                    return p_ListOut;
                }

                // Load zones for open tables
                foreach (cls_WaiterTable oTable in Tables)
                {
                    if (!(string.IsNullOrWhiteSpace(oTable.BillOpenDefinition.Zone)))
                    {
                        if (!(p_ListOut.Contains(oTable.BillOpenDefinition.Zone)))
                        {
                            p_ListOut.Add(oTable.BillOpenDefinition.Zone);
                        }
                    }
                }

                // Load custom zone
                if (p_ListOut.Count == 0)
                {
                    p_ListOut.Add(CONST_TEXT_ZONENAME_ALLZONES);
                }

                // Always add direct order zone
                if (!(p_ListOut.Contains(CONST_TEXT_ZONENAME_DIRECTORDER)))
                {
                    p_ListOut.Add(CONST_TEXT_ZONENAME_DIRECTORDER);
                }
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - GetZones error: {1}.", CONST_ClassName, ex.Message);
            }
            return p_ListOut;
        }

        /// <summary>
        /// Number of open bills on the first table whose definition id matches, or 0 if no table
        /// matches; passing 0 counts the first direct-order table only.
        /// </summary>
        public int GetCountBillsOpenInTable(long u_BillNumberDefinition)
        {
            int nOutput = 0;

            try
            {
                // Check conditions
                if (Tables == null)
                {
                    return 0;
                }

                // Load open tables
                foreach (cls_WaiterTable oTable in Tables)
                {
                    if (oTable.BillOpenDefinition.IDNum == u_BillNumberDefinition)
                    {
                        nOutput = oTable.BillsOpen.Count;
                        break;
                    }
                }
                return nOutput;
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - GetCountBillsOpenInTable error: {1}.", CONST_ClassName, ex.Message);
                return nOutput;
            }
        }

        /// <summary>
        /// Next numeric sub-bill name on a table: the largest numeric sub-name, but at least 1,
        /// plus one. Example: sub-names 1, 3 and A give "4"; a table with no numeric sub-names, or
        /// no matching table, gives "2".
        /// </summary>
        public string GetNewSubNameInTable(long u_BillNumberDefinition)
        {
            int nOutput = 1;

            try
            {
                // Check conditions
                if (Tables == null)
                {
                    return nOutput.ToString();
                }

                // Load open tables
                foreach (cls_WaiterTable oTable in Tables)
                {
                    if (oTable.BillOpenDefinition.IDNum == u_BillNumberDefinition)
                    {
                        foreach (cls_BillOpen oBillOpen in oTable.BillsOpen)
                        {
                            if (Numerics.IsNumeric(oBillOpen.SubBillName))
                            {
                                // Convert.ToInt32 can still throw on a numeric value outside the
                                // int range; the catch then returns the highest number found so
                                // far, not incremented.
                                int nNextID = Convert.ToInt32(oBillOpen.SubBillName);
                                if (nNextID > nOutput)
                                    nOutput = nNextID;
                            }
                        }
                        break;
                    }
                }
                nOutput++;

                return nOutput.ToString();
            }
            catch (Exception ex)
            {
                AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - GetNewSubNameInTable error: {1}.", CONST_ClassName, ex.Message);
                return nOutput.ToString();
            }
        }
        #endregion

        #region WaiterTable

        /// <summary>
        /// One table as shown in the UI: its definition (number, name, colour, zone) and copies of
        /// its open bills. The Show_ properties are recalculated from the bills on every read, so
        /// bound controls update only when PropertyChanged is raised for them, through RefreshUI or
        /// the setters.
        /// </summary>
        public class cls_WaiterTable : INotifyPropertyChanged
        {
            #region Properties Local
            private AppEngine prp_AppEngine;
            private ObservableCollection<cls_BillOpen> prp_BillsOpen;
            private bool prp_Show_TableNumber = true;
            #endregion

            #region Properties Get and Set - AppData
            public AppEngine AppEngine
            {
                get { return prp_AppEngine; }
            }
            #endregion
            #region Properties Get and Set

            private BillsOpenDefinitionFeatures.cls_BillOpenDefinition prp_BillOpenDefinition;
            public BillsOpenDefinitionFeatures.cls_BillOpenDefinition BillOpenDefinition
            {
                get { return prp_BillOpenDefinition; }
                set
                {
                    // Assigning an equal definition raises nothing; otherwise the properties that
                    // read through the definition are announced too.
                    if (object.Equals(prp_BillOpenDefinition, value))
                    {
                        return;
                    }
                    prp_BillOpenDefinition = value;
                    OnPropertyChanged("Number");
                    OnPropertyChanged("Name");
                    OnPropertyChanged("Color");
                    OnPropertyChanged("BillOpenDefinition");
                }
            }
            public ObservableCollection<cls_BillOpen> BillsOpen
            {
                get { return prp_BillsOpen; }
            }
            /// <summary>
            /// Sum of TotalPrice over all bills, or 0 when there are none; unlike Show_PriceTotal
            /// it is not rounded.
            /// </summary>
            public decimal PriceTotal
            {
                get
                {
                    decimal nPriceTotal = 0;
                    try
                    {
                        if (prp_BillsOpen == null)
                        {
                            return nPriceTotal;
                        }
                        foreach (cls_BillOpen oBillOpen in prp_BillsOpen)
                        {
                            nPriceTotal = nPriceTotal + oBillOpen.TotalPrice;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                    return nPriceTotal;
                }
            }


            /// <summary>
            /// Number, Name and Color read the current definition directly, so they change whenever
            /// BillOpenDefinition is replaced.
            /// </summary>
            public decimal Number
            {
                get { return BillOpenDefinition.Number; }
            }
            public string Name
            {
                get { return BillOpenDefinition.Name; }
            }
            public System.Drawing.Color Color
            {
                get { return BillOpenDefinition.Color; }
            }

            public string CurrencyCodeMark
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
                    }
                }
            }
            #endregion
            #region Properties Get and Set - Show
            /// <summary>
            /// Empty when there is no currency mark or no price text, so a table without bills
            /// shows neither a price nor a currency mark.
            /// </summary>
            public string Show_CurrencyCodeMark
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark))
                    {
                        return string.Empty;
                    }
                    else if (Show_PriceTotal == string.Empty)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        return AppEngine.AppConfigurationGARVETRA.AppConfigurationBase.Common.CurrencyCodeMark;
                    }
                }
            }

            /// <summary>
            /// Rounds the total to 2 places. From 1000 upward the custom format "0 000" gives whole
            /// units with a literal space, so 1234.56 becomes "1 235"; below 1000, 12.5 becomes
            /// "12.50". It is empty when there are no bills.
            /// </summary>
            public string Show_PriceTotal
            {
                get
                {
                    decimal nPriceTotal = 0;
                    try
                    {
                        if (prp_BillsOpen == null)
                        {
                            return string.Empty;
                        }
                        if (prp_BillsOpen.Count == 0)
                        {
                            return string.Empty;
                        }

                        foreach (cls_BillOpen oBillOpen in prp_BillsOpen)
                        {
                            nPriceTotal = nPriceTotal + oBillOpen.TotalPrice;
                        }
                        nPriceTotal = Math.Round(nPriceTotal, 2);

                        if (nPriceTotal >= 1000)
                        {
                            return string.Format("{0}", nPriceTotal.ToString("0 000"));
                        }
                        else
                        {
                            return string.Format("{0}", nPriceTotal.ToString("0.00"));
                        }

                    }
                    catch (Exception ex)
                    {
                        return string.Empty;
                    }
                }
            }

            public int Show_FontSize
            {
                get
                {
                    // The text length picks the font: "123.45" (6 characters) gets 20, while
                    // "12.50" and "1 235" (5 characters) get 22.
                    if (Show_PriceTotal.Length >= 6)
                    {
                        return 20;
                    }
                    else
                    {
                        return 22;
                    }
                }                
            }   
            /// <summary>
            /// Uses the oldest bill's LifeTime. Example: 1 day 3 hours gives "1 d 3 h", 2 hours 15
            /// minutes gives "2 h 15 m", 40 minutes gives "40 m". No bills or a zero time give a
            /// single space.
            /// </summary>
            public string Show_LifeTime
            {
                get
                {
                    TimeSpan oLifeTimeMax = TimeSpan.Zero;
                    try
                    {
                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.LifeTime > oLifeTimeMax)
                            {
                                oLifeTimeMax = oBillOpen.LifeTime;
                            }
                        }
                        if (oLifeTimeMax.TotalSeconds == 0)
                        {
                            return " ";
                        }
                        if (oLifeTimeMax.Days >= 1)
                        {
                            return string.Format("{0} d {1} h", oLifeTimeMax.Days, oLifeTimeMax.Hours);
                        }
                        else if (oLifeTimeMax.Days == 0 && oLifeTimeMax.Hours >= 1)
                        {
                            return string.Format("{0} h {1} m", oLifeTimeMax.Hours, oLifeTimeMax.Minutes);
                        }
                        else if (oLifeTimeMax.Hours == 0)
                        {
                            return string.Format("{0} m", oLifeTimeMax.Minutes);
                        }
                        else
                        {
                            return " ";
                        }
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        return " ";
                    }
                               
                }
            }

            public bool Show_StopWatch
            {
                get
                {
                    // A single space counts as whitespace, so the stopwatch is hidden exactly when
                    // Show_LifeTime has nothing to show.
                    if (string.IsNullOrWhiteSpace(Show_LifeTime))
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            public bool Show_Bell
            {
                get
                {
                    try
                    {
                        // A pending payment request overrides a service call, so the bell is shown
                        // only when no bill asks for payment and at least one bill calls for
                        // service.
                        if (IsPaymentCash || IsPaymentStationery || IsPaymentCard || IsPaymentHotelAccount)
                        {
                            return false;
                        }

                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.IsUserCallService == true)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }
            public bool Show_NotificationIsVisible
            {
                get
                {
                    try
                    {
                        if ((IsPaymentCash || IsPaymentStationery || IsPaymentCard || IsPaymentHotelAccount) == true)
                        {
                            return true;
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }

            /// <summary>
            /// Adds one fixed character for each payment kind requested on any bill, in the order
            /// cash, stationery, card, hotel account; a cash request and a card request together
            /// give "mu".
            /// </summary>
            public string Show_NotificationText
            {
                get
                {
                    try
                    {
                        string sText = string.Empty;

                        if (IsPaymentCash)
                        {
                            sText = sText + "m";
                        }

                        if (IsPaymentStationery)
                        {
                            sText = sText + "p";
                        }

                        if (IsPaymentCard)
                        {
                            sText = sText + "u";
                        }

                        if (IsPaymentHotelAccount)
                        {
                            sText = sText + "H";
                        }
                            
                        return sText;
                    }
                    catch (Exception ex)
                    {
                        return string.Empty;
                    }
                }
            }

            public bool Show_TableNumber
            {
                get { return prp_Show_TableNumber; }
                set
                {
                    if (prp_Show_TableNumber == value)
                    {
                        return;
                    }
                    prp_Show_TableNumber = value;
                    OnPropertyChanged("Show_TableNumber");
                }
            }
            #endregion

            #region Properties Get and Set - CompanyPayments
            /// <summary>
            /// Each IsPayment property is true if any bill on the table requests that payment kind;
            /// several can be true at once.
            /// </summary>
            public bool IsPaymentCash
            {
                get
                {
                    try
                    {
                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.IsUserRequiredPayment == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.Cash)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }
            public bool IsPaymentStationery
            {
                get
                {
                    try
                    {
                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.IsUserRequiredPayment == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.Stationery)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }
            public bool IsPaymentCard
            {
                get
                {
                    try
                    {
                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.IsUserRequiredPayment == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.CreditCard)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }
            public bool IsPaymentHotelAccount
            {
                get
                {
                    try
                    {
                        foreach (cls_BillOpen oBillOpen in BillsOpen)
                        {
                            if (oBillOpen.IsUserRequiredPayment == Solletia.OBERON.Stock.CashRegisterOBERON.BillsOpen.BillOpen.enm_IsUserRequiredPayment.AccountRoom)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                    catch (Exception ex)
                    {
                        return false;
                    }
                }
            }

            #endregion

            #region Constructor
            public cls_WaiterTable(AppEngine u_AppEngine)
            {
                try
                {
                    prp_AppEngine = u_AppEngine;
                    // Starts with an empty definition and bill list so the getters never meet
                    // null; GenerateTables replaces the definition for defined tables and fills in
                    // the direct-order fields itself.
                    prp_BillOpenDefinition = new BillsOpenDefinitionFeatures.cls_BillOpenDefinition();
                    prp_BillsOpen = new ObservableCollection<cls_BillOpen>();
                }
                catch (Exception ex)
                {
                    AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - Constructor error: {1}.", CONST_ClassName, ex.Message);
                }
            }
            #endregion

            #region UIFunctions
            /// <summary>
            /// Announces the computed price, currency, name, number, font size and lifetime
            /// properties; the bell, notification and payment properties are not included in this
            /// list.
            /// </summary>
            public void RefreshUI()
            {
                try
                {
                    OnPropertyChanged("PriceTotal");

                    OnPropertyChanged("Show_PriceTotal");
                    OnPropertyChanged("Show_CurrencyCodeMark");
                    OnPropertyChanged("Name");
                    OnPropertyChanged("Number");
                    OnPropertyChanged("Show_FontSize");

                    OnPropertyChanged("Show_LifeTime");
                }
                catch (Exception ex)
                {
                    AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - RefreshUI error: {1}.", CONST_ClassName, ex.Message);
                }
            }
            #endregion

            #region INotifyPropertyChanged
            public event PropertyChangedEventHandler PropertyChanged;
            public void OnPropertyChanged(string name)
            {
                try
                {
                    // Copies the delegate to a local first, so a handler removed between the null
                    // check and the call cannot cause a null invoke.
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs(name));
                    }
                }
                catch (Exception ex)
                {
                    AppEngine.Logger.TraceEvent(TraceEventType.Error, 3, "{0} - OnPropertyChanged error: {1}.", CONST_ClassName, ex.Message);
                }
            }
            #endregion
        }
        #endregion

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// Clears and drops the table list and the engine reference; after this, Tables returns
        /// null and the methods that read it fall into their catch blocks.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                try
                {
                    prp_AppEngine = null;
                    if (prp_Tables != null)
                    {
                        prp_Tables.Clear();
                        prp_Tables = null;
                    }
                }
                catch (Exception ex)
                {
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
