namespace GARVETRA.Resources.Language
{
    /// <summary>
    ///   Trieda prostriedku priraďujúca odkazy na text, v závislosti od nastavenia jazyka.
    /// </summary>
    // Táto trieda bola automaticky vygenerovaná nástrojom StronglyTypedResourceBuilder
    // napríklad pomocou programu ResGen alebo Visual Studija.
    // Pre pridanie alebo odstránenie člena upravte svoj súbor .ResX a potom znova spustite ResGen
    // so zapnutou voľbou /str alebo znova zostavte svoj projekt VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_en {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_en() {
        }
        
        /// <summary>
        ///   Vráti odkazovanú inštanciu triedy ResourceManager použitú touto triedou.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GARVETRA.Resources.Language.AppResources.en", typeof(AppResources_en).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Prepíše vlastnosť aktuálneho vlákna CurrentUICulture pre všetky
        ///   vyhľadávania prostriedkov pomocou tejto otypovanej triedy prostriedkov.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string btn_BillOpen_SendOrder {
            get {
                return ResourceManager.GetString("btn_BillOpen_SendOrder", resourceCulture);
            }
        }
        
        internal static string btn_BillOpen_Split_CreateNewBill {
            get {
                return ResourceManager.GetString("btn_BillOpen_Split_CreateNewBill", resourceCulture);
            }
        }
        
        internal static string btn_CallWaiter {
            get {
                return ResourceManager.GetString("btn_CallWaiter", resourceCulture);
            }
        }
        
        internal static string btn_Connect {
            get {
                return ResourceManager.GetString("btn_Connect", resourceCulture);
            }
        }
        
        internal static string btn_DeliveryOrderInfo {
            get {
                return ResourceManager.GetString("btn_DeliveryOrderInfo", resourceCulture);
            }
        }
        
        internal static string btn_Demo {
            get {
                return ResourceManager.GetString("btn_Demo", resourceCulture);
            }
        }
        
        internal static string btn_Done {
            get {
                return ResourceManager.GetString("btn_Done", resourceCulture);
            }
        }
        
        internal static string btn_EditWebServiceManually {
            get {
                return ResourceManager.GetString("btn_EditWebServiceManually", resourceCulture);
            }
        }
        
        internal static string btn_Next {
            get {
                return ResourceManager.GetString("btn_Next", resourceCulture);
            }
        }
        
        internal static string btn_Save {
            get {
                return ResourceManager.GetString("btn_Save", resourceCulture);
            }
        }
        
        internal static string btn_ScanQRCode {
            get {
                return ResourceManager.GetString("btn_ScanQRCode", resourceCulture);
            }
        }
        
        internal static string btn_SelectLanguage {
            get {
                return ResourceManager.GetString("btn_SelectLanguage", resourceCulture);
            }
        }
        
        internal static string btn_SendLog {
            get {
                return ResourceManager.GetString("btn_SendLog", resourceCulture);
            }
        }
        
        internal static string btn_WaiterPaymentPage_PrintBill {
            get {
                return ResourceManager.GetString("btn_WaiterPaymentPage_PrintBill", resourceCulture);
            }
        }
        
        internal static string CommonText_Employees {
            get {
                return ResourceManager.GetString("CommonText_Employees", resourceCulture);
            }
        }
        
        internal static string CommonText_Owner {
            get {
                return ResourceManager.GetString("CommonText_Owner", resourceCulture);
            }
        }
        
        internal static string CommonText_Restaurant {
            get {
                return ResourceManager.GetString("CommonText_Restaurant", resourceCulture);
            }
        }
        
        internal static string CommonText_Table {
            get {
                return ResourceManager.GetString("CommonText_Table", resourceCulture);
            }
        }
        
        internal static string CommonText_Terrace {
            get {
                return ResourceManager.GetString("CommonText_Terrace", resourceCulture);
            }
        }
        
        internal static string DemoData_DeliveryRate_Name_PickUp {
            get {
                return ResourceManager.GetString("DemoData_DeliveryRate_Name_PickUp", resourceCulture);
            }
        }
        
        internal static string Entry_IPAddressWebService {
            get {
                return ResourceManager.GetString("Entry_IPAddressWebService", resourceCulture);
            }
        }
        
        internal static string Entry_LoginName {
            get {
                return ResourceManager.GetString("Entry_LoginName", resourceCulture);
            }
        }
        
        internal static string Entry_LoginPassword {
            get {
                return ResourceManager.GetString("Entry_LoginPassword", resourceCulture);
            }
        }
        
        internal static string Entry_PIN {
            get {
                return ResourceManager.GetString("Entry_PIN", resourceCulture);
            }
        }
        
        internal static string inputBox_Bill_Name_Text {
            get {
                return ResourceManager.GetString("inputBox_Bill_Name_Text", resourceCulture);
            }
        }
        
        internal static string inputBox_Bill_Name_Title {
            get {
                return ResourceManager.GetString("inputBox_Bill_Name_Title", resourceCulture);
            }
        }
        
        internal static string inputBox_BillItem_EnterAmount_Text {
            get {
                return ResourceManager.GetString("inputBox_BillItem_EnterAmount_Text", resourceCulture);
            }
        }
        
        internal static string inputBox_BillItem_EnterAmount_Title {
            get {
                return ResourceManager.GetString("inputBox_BillItem_EnterAmount_Title", resourceCulture);
            }
        }
        
        internal static string inputBox_BillItem_EnterSplitAmount_Text {
            get {
                return ResourceManager.GetString("inputBox_BillItem_EnterSplitAmount_Text", resourceCulture);
            }
        }
        
        internal static string lbl_AboutApp {
            get {
                return ResourceManager.GetString("lbl_AboutApp", resourceCulture);
            }
        }
        
        internal static string lbl_Bill {
            get {
                return ResourceManager.GetString("lbl_Bill", resourceCulture);
            }
        }
        
        internal static string lbl_Bill_Delivery_Customer_UserAgreement {
            get {
                return ResourceManager.GetString("lbl_Bill_Delivery_Customer_UserAgreement", resourceCulture);
            }
        }
        
        internal static string lbl_Bill_ForSplit {
            get {
                return ResourceManager.GetString("lbl_Bill_ForSplit", resourceCulture);
            }
        }
        
        internal static string lbl_BillFeatures_Delivery {
            get {
                return ResourceManager.GetString("lbl_BillFeatures_Delivery", resourceCulture);
            }
        }
        
        internal static string lbl_BillName_ReadOnly {
            get {
                return ResourceManager.GetString("lbl_BillName_ReadOnly", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_EmptyName_Customer {
            get {
                return ResourceManager.GetString("lbl_BillOpen_EmptyName_Customer", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_EmptyName_Waiter {
            get {
                return ResourceManager.GetString("lbl_BillOpen_EmptyName_Waiter", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_PopupMenuItem_AddItem {
            get {
                return ResourceManager.GetString("lbl_BillOpen_PopupMenuItem_AddItem", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_PopupMenuItem_EditAmount {
            get {
                return ResourceManager.GetString("lbl_BillOpen_PopupMenuItem_EditAmount", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_PopupMenuItem_OrderNotice {
            get {
                return ResourceManager.GetString("lbl_BillOpen_PopupMenuItem_OrderNotice", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpen_PopupMenuItem_SeparatorMeal {
            get {
                return ResourceManager.GetString("lbl_BillOpen_PopupMenuItem_SeparatorMeal", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_ChangingTable {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_ChangingTable", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Delete {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Delete", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_ItemsReorder {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_ItemsReorder", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Merge {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Merge", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_MergeItems {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_MergeItems", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_OnlySend {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_OnlySend", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_PrintOrder {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_PrintOrder", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Refresh {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Refresh", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Split {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Split", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Text_Top {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Text_Top", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenAppMenu_Text_TopDescription {
            get {
                return ResourceManager.GetString("lbl_BillOpenAppMenu_Text_TopDescription", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenReorderMode {
            get {
                return ResourceManager.GetString("lbl_BillOpenReorderMode", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenSplit_PopupMenuItem_AmountSplitAll {
            get {
                return ResourceManager.GetString("lbl_BillOpenSplit_PopupMenuItem_AmountSplitAll", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenSplit_PopupMenuItem_ClearAmount {
            get {
                return ResourceManager.GetString("lbl_BillOpenSplit_PopupMenuItem_ClearAmount", resourceCulture);
            }
        }
        
        internal static string lbl_BillOpenSplit_PopupMenuItem_EditAmount {
            get {
                return ResourceManager.GetString("lbl_BillOpenSplit_PopupMenuItem_EditAmount", resourceCulture);
            }
        }
        
        internal static string lbl_BillRegisterStatusText_Err {
            get {
                return ResourceManager.GetString("lbl_BillRegisterStatusText_Err", resourceCulture);
            }
        }
        
        internal static string lbl_BillRegisterStatusText_OK {
            get {
                return ResourceManager.GetString("lbl_BillRegisterStatusText_OK", resourceCulture);
            }
        }
        
        internal static string lbl_Categories {
            get {
                return ResourceManager.GetString("lbl_Categories", resourceCulture);
            }
        }
        
        internal static string lbl_Communication {
            get {
                return ResourceManager.GetString("lbl_Communication", resourceCulture);
            }
        }
        
        internal static string lbl_CompanyInfo_WelcomeText {
            get {
                return ResourceManager.GetString("lbl_CompanyInfo_WelcomeText", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerCompanyInfo {
            get {
                return ResourceManager.GetString("lbl_CustomerCompanyInfo", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerCompanyInfo_BottomMenu {
            get {
                return ResourceManager.GetString("lbl_CustomerCompanyInfo_BottomMenu", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryCompanyInfo_Closed {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryCompanyInfo_Closed", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryCompanyInfo_DeliveryTime {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryCompanyInfo_DeliveryTime", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryCompanyInfo_OpenHours {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryCompanyInfo_OpenHours", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryCompanyInfo_OpenHours_OrderTo {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryCompanyInfo_OpenHours_OrderTo", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryCompanyInfo_TodayIsClosed {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryCompanyInfo_TodayIsClosed", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_DateTimeDelivery {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_DateTimeDelivery", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_DateTimeOrder {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_DateTimeOrder", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_PriceWithVAT {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_PriceWithVAT", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_ReceiveState {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_ReceiveState", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_S_Blocked {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_S_Blocked", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_S_Delivery {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_S_Delivery", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_S_Preparing {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_S_Preparing", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_S_WaitingToConfirm {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_S_WaitingToConfirm", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_S_WaitingToPrepare {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_S_WaitingToPrepare", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_TextTop {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_TextTop", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfo_WorkState {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfo_WorkState", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryOrderInfoPage {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryOrderInfoPage", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryPayment_Items_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryPayment_Items_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryPayment_MainInfo {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryPayment_MainInfo", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerDeliveryPayment_NoItems_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerDeliveryPayment_NoItems_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerFoodMenu_PopupDeleteAmount {
            get {
                return ResourceManager.GetString("lbl_CustomerFoodMenu_PopupDeleteAmount", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerFoodMenu_PopupDetailPage {
            get {
                return ResourceManager.GetString("lbl_CustomerFoodMenu_PopupDetailPage", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerFoodMenuAllergens {
            get {
                return ResourceManager.GetString("lbl_CustomerFoodMenuAllergens", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_eMenuReadOnly_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_eMenuReadOnly_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_Items_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_Items_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_MainInfo {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_MainInfo", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_NoItems_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_NoItems_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_SelectPayment {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_SelectPayment", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPayment_Tips_Info {
            get {
                return ResourceManager.GetString("lbl_CustomerPayment_Tips_Info", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData_Address {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData_Address", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData_Name {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData_Name", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData_Notice {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData_Notice", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData_Phone {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData_Phone", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPersonData_TopText {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPersonData_TopText", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryPreviewBill {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryPreviewBill", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryRate_MinimalPrice {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryRate_MinimalPrice", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryRateSelect {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryRateSelect", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryRateSelect_PriceFreeFrom {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryRateSelect_PriceFreeFrom", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_DeliveryRateTextBeforeItems {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_DeliveryRateTextBeforeItems", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_PriceTotal {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_PriceTotal", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_TipForCook {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_TipForCook", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_TipForWaiter {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_TipForWaiter", resourceCulture);
            }
        }
        
        internal static string lbl_CustomerPaymentPage_TipTotal {
            get {
                return ResourceManager.GetString("lbl_CustomerPaymentPage_TipTotal", resourceCulture);
            }
        }
        
        internal static string lbl_DarkTheme {
            get {
                return ResourceManager.GetString("lbl_DarkTheme", resourceCulture);
            }
        }
        
        internal static string lbl_Debug {
            get {
                return ResourceManager.GetString("lbl_Debug", resourceCulture);
            }
        }
        
        internal static string lbl_Delete {
            get {
                return ResourceManager.GetString("lbl_Delete", resourceCulture);
            }
        }
        
        internal static string lbl_InfoTextConnection {
            get {
                return ResourceManager.GetString("lbl_InfoTextConnection", resourceCulture);
            }
        }
        
        internal static string lbl_Language {
            get {
                return ResourceManager.GetString("lbl_Language", resourceCulture);
            }
        }
        
        internal static string lbl_GARVETRA {
            get {
                return ResourceManager.GetString("lbl_GARVETRA", resourceCulture);
            }
        }
        
        internal static string lbl_GARVETRADatePublish {
            get {
                return ResourceManager.GetString("lbl_GARVETRADatePublish", resourceCulture);
            }
        }
        
        internal static string lbl_GARVETRAVersion {
            get {
                return ResourceManager.GetString("lbl_GARVETRAVersion", resourceCulture);
            }
        }
        
        internal static string lbl_GARVETRAVersionWebService {
            get {
                return ResourceManager.GetString("lbl_GARVETRAVersionWebService", resourceCulture);
            }
        }
        
        internal static string lbl_Menu {
            get {
                return ResourceManager.GetString("lbl_Menu", resourceCulture);
            }
        }
        
        internal static string lbl_OBERONDate {
            get {
                return ResourceManager.GetString("lbl_OBERONDate", resourceCulture);
            }
        }
        
        internal static string lbl_OBERONVersion {
            get {
                return ResourceManager.GetString("lbl_OBERONVersion", resourceCulture);
            }
        }
        
        internal static string lbl_OnlineUserGuide {
            get {
                return ResourceManager.GetString("lbl_OnlineUserGuide", resourceCulture);
            }
        }
        
        internal static string lbl_PageQuickSale {
            get {
                return ResourceManager.GetString("lbl_PageQuickSale", resourceCulture);
            }
        }
        
        internal static string lbl_Payment {
            get {
                return ResourceManager.GetString("lbl_Payment", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentAwaitPage_Cancel {
            get {
                return ResourceManager.GetString("lbl_PaymentAwaitPage_Cancel", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentAwaitPage_ProcessingPayment {
            get {
                return ResourceManager.GetString("lbl_PaymentAwaitPage_ProcessingPayment", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentPage_PriceWithTip {
            get {
                return ResourceManager.GetString("lbl_PaymentPage_PriceWithTip", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentType_Cash {
            get {
                return ResourceManager.GetString("lbl_PaymentType_Cash", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentType_HotelAccount {
            get {
                return ResourceManager.GetString("lbl_PaymentType_HotelAccount", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentType_PaymentCard {
            get {
                return ResourceManager.GetString("lbl_PaymentType_PaymentCard", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentType_ReturnCash {
            get {
                return ResourceManager.GetString("lbl_PaymentType_ReturnCash", resourceCulture);
            }
        }
        
        internal static string lbl_PaymentType_Stationery {
            get {
                return ResourceManager.GetString("lbl_PaymentType_Stationery", resourceCulture);
            }
        }
        
        internal static string lbl_Publisher {
            get {
                return ResourceManager.GetString("lbl_Publisher", resourceCulture);
            }
        }
        
        internal static string lbl_QuickSale_ShowSideDishes {
            get {
                return ResourceManager.GetString("lbl_QuickSale_ShowSideDishes", resourceCulture);
            }
        }
        
        internal static string lbl_Save {
            get {
                return ResourceManager.GetString("lbl_Save", resourceCulture);
            }
        }
        
        internal static string lbl_SelectLanguage {
            get {
                return ResourceManager.GetString("lbl_SelectLanguage", resourceCulture);
            }
        }
        
        internal static string lbl_Settings {
            get {
                return ResourceManager.GetString("lbl_Settings", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoInfoText {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoInfoText", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode_Delivery {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode_Delivery", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode_None {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode_None", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode_ReadOnly {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode_ReadOnly", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode_Restaurant {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode_Restaurant", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DemoMode_Waiter {
            get {
                return ResourceManager.GetString("lbl_Settings_DemoMode_Waiter", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_DeviceID {
            get {
                return ResourceManager.GetString("lbl_Settings_DeviceID", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_ExitApp {
            get {
                return ResourceManager.GetString("lbl_Settings_ExitApp", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_Switch_PaymentTerminal {
            get {
                return ResourceManager.GetString("lbl_Settings_Switch_PaymentTerminal", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_Switch_ShowCategoriesName {
            get {
                return ResourceManager.GetString("lbl_Settings_Switch_ShowCategoriesName", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_Swtich_ClosePageAfterSearch {
            get {
                return ResourceManager.GetString("lbl_Settings_Swtich_ClosePageAfterSearch", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_User {
            get {
                return ResourceManager.GetString("lbl_Settings_User", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_WaiterPIN {
            get {
                return ResourceManager.GetString("lbl_Settings_WaiterPIN", resourceCulture);
            }
        }
        
        internal static string lbl_Settings_WaiterSpanCount {
            get {
                return ResourceManager.GetString("lbl_Settings_WaiterSpanCount", resourceCulture);
            }
        }
        
        internal static string lbl_Status_BillOpenChangingTable {
            get {
                return ResourceManager.GetString("lbl_Status_BillOpenChangingTable", resourceCulture);
            }
        }
        
        internal static string lbl_Status_BillOpenItemReorderCancel {
            get {
                return ResourceManager.GetString("lbl_Status_BillOpenItemReorderCancel", resourceCulture);
            }
        }
        
        internal static string lbl_Status_BillOpenMerge {
            get {
                return ResourceManager.GetString("lbl_Status_BillOpenMerge", resourceCulture);
            }
        }
        
        internal static string lbl_Table_NewBillOpen {
            get {
                return ResourceManager.GetString("lbl_Table_NewBillOpen", resourceCulture);
            }
        }
        
        internal static string lbl_Table_NewBillOpenWithName {
            get {
                return ResourceManager.GetString("lbl_Table_NewBillOpenWithName", resourceCulture);
            }
        }
        
        internal static string lbl_Tables {
            get {
                return ResourceManager.GetString("lbl_Tables", resourceCulture);
            }
        }
        
        internal static string lbl_TablesFeatures_DirectOrders {
            get {
                return ResourceManager.GetString("lbl_TablesFeatures_DirectOrders", resourceCulture);
            }
        }
        
        internal static string lbl_TestConnection {
            get {
                return ResourceManager.GetString("lbl_TestConnection", resourceCulture);
            }
        }
        
        internal static string lbl_UserGuide {
            get {
                return ResourceManager.GetString("lbl_UserGuide", resourceCulture);
            }
        }
        
        internal static string lbl_Waiter_BillDiscountToItem {
            get {
                return ResourceManager.GetString("lbl_Waiter_BillDiscountToItem", resourceCulture);
            }
        }
        
        internal static string lbl_Waiter_BillItemNotPrinted {
            get {
                return ResourceManager.GetString("lbl_Waiter_BillItemNotPrinted", resourceCulture);
            }
        }
        
        internal static string lbl_Waiter_BillItemPrinted {
            get {
                return ResourceManager.GetString("lbl_Waiter_BillItemPrinted", resourceCulture);
            }
        }
        
        internal static string lbl_Waiter_BillOpen_SetDiscount {
            get {
                return ResourceManager.GetString("lbl_Waiter_BillOpen_SetDiscount", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterFoodMenu_AddSpecification {
            get {
                return ResourceManager.GetString("lbl_WaiterFoodMenu_AddSpecification", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterFoodMenu_PopupShowSideDish {
            get {
                return ResourceManager.GetString("lbl_WaiterFoodMenu_PopupShowSideDish", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterFoodMenuSelect {
            get {
                return ResourceManager.GetString("lbl_WaiterFoodMenuSelect", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterPaymentPage_Bill {
            get {
                return ResourceManager.GetString("lbl_WaiterPaymentPage_Bill", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterPaymentPage_HotelAccounts {
            get {
                return ResourceManager.GetString("lbl_WaiterPaymentPage_HotelAccounts", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterPaymentPage_InternalBill {
            get {
                return ResourceManager.GetString("lbl_WaiterPaymentPage_InternalBill", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterSettingsPage_MenuPositionOnBill {
            get {
                return ResourceManager.GetString("lbl_WaiterSettingsPage_MenuPositionOnBill", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterSettingsPage_MergeItems {
            get {
                return ResourceManager.GetString("lbl_WaiterSettingsPage_MergeItems", resourceCulture);
            }
        }
        
        internal static string lbl_WaiterTables_UnsendItems {
            get {
                return ResourceManager.GetString("lbl_WaiterTables_UnsendItems", resourceCulture);
            }
        }
        
        internal static string lbl_WebService {
            get {
                return ResourceManager.GetString("lbl_WebService", resourceCulture);
            }
        }
        
        internal static string lbl_WebServiceVersionDate {
            get {
                return ResourceManager.GetString("lbl_WebServiceVersionDate", resourceCulture);
            }
        }
        
        internal static string lbl_WelcomeCustomer_Text_ReadQRCode {
            get {
                return ResourceManager.GetString("lbl_WelcomeCustomer_Text_ReadQRCode", resourceCulture);
            }
        }
        
        internal static string lbl_WelcomeMessage {
            get {
                return ResourceManager.GetString("lbl_WelcomeMessage", resourceCulture);
            }
        }
        
        internal static string msg_Alert_eMenuSideDishNotFound {
            get {
                return ResourceManager.GetString("msg_Alert_eMenuSideDishNotFound", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_AlreadySend {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_AlreadySend", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_AddressIsEmpty {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_AddressIsEmpty", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_DeliveryOpenHoursClosed {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_DeliveryOpenHoursClosed", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeExpired {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeExpired", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeSend {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_DeliveryOpenHoursTimeSend", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_DeliverySettingsError {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_DeliverySettingsError", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_NameIsEmpty {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_NameIsEmpty", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_OpenHoursClosed {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_OpenHoursClosed", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_OpenHoursFromErr {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_OpenHoursFromErr", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_OpenHoursOutOfRange {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_OpenHoursOutOfRange", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_PhoneIsEmpty {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_PhoneIsEmpty", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_TimeErr {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_TimeErr", resourceCulture);
            }
        }
        
        internal static string msg_Bill_Delivery_Customer_UserAgreement {
            get {
                return ResourceManager.GetString("msg_Bill_Delivery_Customer_UserAgreement", resourceCulture);
            }
        }
        
        internal static string msg_Bill_NoSendedBillItems {
            get {
                return ResourceManager.GetString("msg_Bill_NoSendedBillItems", resourceCulture);
            }
        }
        
        internal static string msg_Bill_NotItems {
            get {
                return ResourceManager.GetString("msg_Bill_NotItems", resourceCulture);
            }
        }
        
        internal static string msg_BillItem_NotEditHasPayment {
            get {
                return ResourceManager.GetString("msg_BillItem_NotEditHasPayment", resourceCulture);
            }
        }
        
        internal static string msg_BillItem_NotEditHasSend {
            get {
                return ResourceManager.GetString("msg_BillItem_NotEditHasSend", resourceCulture);
            }
        }
        
        internal static string msg_BillItem_SetAmount_IsZero {
            get {
                return ResourceManager.GetString("msg_BillItem_SetAmount_IsZero", resourceCulture);
            }
        }
        
        internal static string msg_BillItem_SetAmountSplit_IsMax {
            get {
                return ResourceManager.GetString("msg_BillItem_SetAmountSplit_IsMax", resourceCulture);
            }
        }
        
        internal static string msg_BillItemAdd_NoActiveBill {
            get {
                return ResourceManager.GetString("msg_BillItemAdd_NoActiveBill", resourceCulture);
            }
        }
        
        internal static string msg_BillItemAdd_StockCardUnavailable {
            get {
                return ResourceManager.GetString("msg_BillItemAdd_StockCardUnavailable", resourceCulture);
            }
        }
        
        internal static string msg_BillItemDelete_Customer_Stop {
            get {
                return ResourceManager.GetString("msg_BillItemDelete_Customer_Stop", resourceCulture);
            }
        }
        
        internal static string msg_BillItemDelete_Sended_Question {
            get {
                return ResourceManager.GetString("msg_BillItemDelete_Sended_Question", resourceCulture);
            }
        }
        
        internal static string msg_BillItemDeleteFromEMenu_NotFound {
            get {
                return ResourceManager.GetString("msg_BillItemDeleteFromEMenu_NotFound", resourceCulture);
            }
        }
        
        internal static string msg_BillItemSetAmountNegative {
            get {
                return ResourceManager.GetString("msg_BillItemSetAmountNegative", resourceCulture);
            }
        }
        
        internal static string msg_BillNew_CustomerQuestion {
            get {
                return ResourceManager.GetString("msg_BillNew_CustomerQuestion", resourceCulture);
            }
        }
        
        internal static string msg_BillOpen_AnyActiveBill {
            get {
                return ResourceManager.GetString("msg_BillOpen_AnyActiveBill", resourceCulture);
            }
        }
        
        internal static string msg_BillRefresh_NoSendedBill {
            get {
                return ResourceManager.GetString("msg_BillRefresh_NoSendedBill", resourceCulture);
            }
        }
        
        internal static string msg_BillRefresh_NoSendedBillItemsQuestion {
            get {
                return ResourceManager.GetString("msg_BillRefresh_NoSendedBillItemsQuestion", resourceCulture);
            }
        }
        
        internal static string msg_BillSendErr_BillIsEmpty {
            get {
                return ResourceManager.GetString("msg_BillSendErr_BillIsEmpty", resourceCulture);
            }
        }
        
        internal static string msg_BillSendErr_eMenuReadOnly {
            get {
                return ResourceManager.GetString("msg_BillSendErr_eMenuReadOnly", resourceCulture);
            }
        }
        
        internal static string msg_BillSendErr_FoodDelivery_Sended {
            get {
                return ResourceManager.GetString("msg_BillSendErr_FoodDelivery_Sended", resourceCulture);
            }
        }
        
        internal static string msg_BillSendErr_NoItems {
            get {
                return ResourceManager.GetString("msg_BillSendErr_NoItems", resourceCulture);
            }
        }
        
        internal static string msg_BillSendOK {
            get {
                return ResourceManager.GetString("msg_BillSendOK", resourceCulture);
            }
        }
        
        internal static string msg_BillSendSplitErr_NoSelectedItems {
            get {
                return ResourceManager.GetString("msg_BillSendSplitErr_NoSelectedItems", resourceCulture);
            }
        }
        
        internal static string msg_BillSetState_CustomerCallServicePaymentQuestion {
            get {
                return ResourceManager.GetString("msg_BillSetState_CustomerCallServicePaymentQuestion", resourceCulture);
            }
        }
        
        internal static string msg_BillSetState_CustomerCallServiceQuestion {
            get {
                return ResourceManager.GetString("msg_BillSetState_CustomerCallServiceQuestion", resourceCulture);
            }
        }
        
        internal static string msg_BillSetState_CustomerCallServiceThanks {
            get {
                return ResourceManager.GetString("msg_BillSetState_CustomerCallServiceThanks", resourceCulture);
            }
        }
        
        internal static string msg_BilRegister_Hotel_PaymenyNotFound {
            get {
                return ResourceManager.GetString("msg_BilRegister_Hotel_PaymenyNotFound", resourceCulture);
            }
        }
        
        internal static string msg_BilRegister_Hotel_Question {
            get {
                return ResourceManager.GetString("msg_BilRegister_Hotel_Question", resourceCulture);
            }
        }
        
        internal static string msg_BilRegister_NoFiscalBill_Question {
            get {
                return ResourceManager.GetString("msg_BilRegister_NoFiscalBill_Question", resourceCulture);
            }
        }
        
        internal static string msg_BilRegisterErr_HasRegistered {
            get {
                return ResourceManager.GetString("msg_BilRegisterErr_HasRegistered", resourceCulture);
            }
        }
        
        internal static string msg_BilRegisterErr_NoItems {
            get {
                return ResourceManager.GetString("msg_BilRegisterErr_NoItems", resourceCulture);
            }
        }
        
        internal static string msg_BilRegisterErr_NotPaymentType {
            get {
                return ResourceManager.GetString("msg_BilRegisterErr_NotPaymentType", resourceCulture);
            }
        }
        
        internal static string msg_BilRegisterErr_PaymentPennySmall {
            get {
                return ResourceManager.GetString("msg_BilRegisterErr_PaymentPennySmall", resourceCulture);
            }
        }
        
        internal static string msg_Connection_DeviceOFF {
            get {
                return ResourceManager.GetString("msg_Connection_DeviceOFF", resourceCulture);
            }
        }
        
        internal static string msg_Connection_Timeout {
            get {
                return ResourceManager.GetString("msg_Connection_Timeout", resourceCulture);
            }
        }
        
        internal static string msg_ConnectionInitializeUnspecifiedIP {
            get {
                return ResourceManager.GetString("msg_ConnectionInitializeUnspecifiedIP", resourceCulture);
            }
        }
        
        internal static string msg_ConnectToWebservice_LLS_ErrorVersion {
            get {
                return ResourceManager.GetString("msg_ConnectToWebservice_LLS_ErrorVersion", resourceCulture);
            }
        }
        
        internal static string msg_ConnectToWebservice_OK {
            get {
                return ResourceManager.GetString("msg_ConnectToWebservice_OK", resourceCulture);
            }
        }
        
        internal static string msg_CustomerBill_CallWaiter {
            get {
                return ResourceManager.GetString("msg_CustomerBill_CallWaiter", resourceCulture);
            }
        }
        
        internal static string msg_CustomerBillPage_AskBeforeOrder {
            get {
                return ResourceManager.GetString("msg_CustomerBillPage_AskBeforeOrder", resourceCulture);
            }
        }
        
        internal static string msg_CustomerSettingsPage_Note {
            get {
                return ResourceManager.GetString("msg_CustomerSettingsPage_Note", resourceCulture);
            }
        }
        
        internal static string msg_English {
            get {
                return ResourceManager.GetString("msg_English", resourceCulture);
            }
        }
        
        internal static string msg_LanguageChanged {
            get {
                return ResourceManager.GetString("msg_LanguageChanged", resourceCulture);
            }
        }
        
        internal static string msg_LoadDataCommon_ErrorTimeout {
            get {
                return ResourceManager.GetString("msg_LoadDataCommon_ErrorTimeout", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_eMenuCategoriesDownloading {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_eMenuCategoriesDownloading", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_eMenuDownloading {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_eMenuDownloading", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_Finilizing {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_Finilizing", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_LoadPaymentTypes {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_LoadPaymentTypes", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_LoadSettings {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_LoadSettings", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_ObjectInitializing {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_ObjectInitializing", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_OpenBillsDownloading {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_OpenBillsDownloading", resourceCulture);
            }
        }
        
        internal static string msg_LoadingScreen_StartupInitializing {
            get {
                return ResourceManager.GetString("msg_LoadingScreen_StartupInitializing", resourceCulture);
            }
        }
        
        internal static string msg_Login_PIN_Required {
            get {
                return ResourceManager.GetString("msg_Login_PIN_Required", resourceCulture);
            }
        }
        
        internal static string msg_Notify_OffLine {
            get {
                return ResourceManager.GetString("msg_Notify_OffLine", resourceCulture);
            }
        }
        
        internal static string msg_Notify_OnLine {
            get {
                return ResourceManager.GetString("msg_Notify_OnLine", resourceCulture);
            }
        }
        
        internal static string msg_Setting_DemoMode_ON {
            get {
                return ResourceManager.GetString("msg_Setting_DemoMode_ON", resourceCulture);
            }
        }
        
        internal static string msg_Setting_QRCode_ReadNoWaiter {
            get {
                return ResourceManager.GetString("msg_Setting_QRCode_ReadNoWaiter", resourceCulture);
            }
        }
        
        internal static string msg_Slovak {
            get {
                return ResourceManager.GetString("msg_Slovak", resourceCulture);
            }
        }
        
        internal static string msg_Title_ConnectToWebservice {
            get {
                return ResourceManager.GetString("msg_Title_ConnectToWebservice", resourceCulture);
            }
        }
        
        internal static string msg_Title_UploadLogs {
            get {
                return ResourceManager.GetString("msg_Title_UploadLogs", resourceCulture);
            }
        }
        
        internal static string msg_Waiter_BillOpen_SetDiscountDescription {
            get {
                return ResourceManager.GetString("msg_Waiter_BillOpen_SetDiscountDescription", resourceCulture);
            }
        }
        
        internal static string msg_WaiterLogin_WrongPIN {
            get {
                return ResourceManager.GetString("msg_WaiterLogin_WrongPIN", resourceCulture);
            }
        }
        
        internal static string msg_WaiterSettings_TerminalNotAvailable {
            get {
                return ResourceManager.GetString("msg_WaiterSettings_TerminalNotAvailable", resourceCulture);
            }
        }
        
        internal static string msg_WaiterSettings_TerminalNotAvailableOniOS {
            get {
                return ResourceManager.GetString("msg_WaiterSettings_TerminalNotAvailableOniOS", resourceCulture);
            }
        }
        
        internal static string msg_WaiterSettings_TerminalNotInstalled {
            get {
                return ResourceManager.GetString("msg_WaiterSettings_TerminalNotInstalled", resourceCulture);
            }
        }
        
        internal static string msg_WebService_NotSupported {
            get {
                return ResourceManager.GetString("msg_WebService_NotSupported", resourceCulture);
            }
        }
        
        internal static string msgBox_Close {
            get {
                return ResourceManager.GetString("msgBox_Close", resourceCulture);
            }
        }
        
        internal static string msgbox_FeatureNotAllowed {
            get {
                return ResourceManager.GetString("msgbox_FeatureNotAllowed", resourceCulture);
            }
        }
        
        internal static string msgbox_ItemNotFound {
            get {
                return ResourceManager.GetString("msgbox_ItemNotFound", resourceCulture);
            }
        }
        
        internal static string msgBox_No {
            get {
                return ResourceManager.GetString("msgBox_No", resourceCulture);
            }
        }
        
        internal static string msgBox_Yes {
            get {
                return ResourceManager.GetString("msgBox_Yes", resourceCulture);
            }
        }
        
        internal static string Notification_CustomerPayment {
            get {
                return ResourceManager.GetString("Notification_CustomerPayment", resourceCulture);
            }
        }
        
        internal static string Notification_CustomerServiceCall {
            get {
                return ResourceManager.GetString("Notification_CustomerServiceCall", resourceCulture);
            }
        }
        
        internal static string switch_FileLoggingEnabled {
            get {
                return ResourceManager.GetString("switch_FileLoggingEnabled", resourceCulture);
            }
        }
        
        internal static string switch_SecureConnection {
            get {
                return ResourceManager.GetString("switch_SecureConnection", resourceCulture);
            }
        }
        
        internal static string UploadLogs_LogIsEmpty {
            get {
                return ResourceManager.GetString("UploadLogs_LogIsEmpty", resourceCulture);
            }
        }
        
        internal static string UploadLogs_LogSendOK {
            get {
                return ResourceManager.GetString("UploadLogs_LogSendOK", resourceCulture);
            }
        }
        
        internal static string UploadLogs_SendLogQuestion {
            get {
                return ResourceManager.GetString("UploadLogs_SendLogQuestion", resourceCulture);
            }
        }
    }
}
