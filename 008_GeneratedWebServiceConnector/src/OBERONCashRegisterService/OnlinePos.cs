#pragma warning disable 1591, 0612, 3021

namespace OBERONCashRegisterService {

  /// <summary>
  /// IsWrapped=true places the lone result inside a SetBillOpenComputeResponse element.
  /// DebuggerStepThrough makes the debugger step over these plain constructors instead of entering
  /// them.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetBillOpenComputeResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetBillOpenComputeResponse {
    
    /// <summary>
    /// No Name is given, so the field name SetBillOpenComputeResult is also the XML element name,
    /// and renaming the field changes what is written or looked for on the wire. Order=0 makes it
    /// the first and only child of the wrapper.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring SetBillOpenComputeResult;
    
    /// <summary>
    /// Leaves SetBillOpenComputeResult null until it is assigned or filled from a reply, so code
    /// reading the field should be ready for null.
    /// </summary>
    public SetBillOpenComputeResponse() {
    }
    
    /// <summary>
    /// Stores the given result object as is, including null.
    /// </summary>
    public SetBillOpenComputeResponse(OBERONCashRegisterService.ResultValueOfstring SetBillOpenComputeResult) {
      this.SetBillOpenComputeResult = SetBillOpenComputeResult;
    }
  }
  
  /// <summary>
  /// The wrapper element is PrintOrder, the operation name, while the class is called
  /// PrintOrderRequest. Only the attribute decides the XML, so the class can be renamed without
  /// touching the message.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="PrintOrder", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class PrintOrderRequest {
    
    /// <summary>
    /// A 64-bit id sent as the single body element. With the parameterless constructor it stays 0,
    /// and 0 is what goes out unless it is assigned.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public long IDNumBillOpen;
    
    public PrintOrderRequest() {
    }
    
    /// <summary>
    /// The usual way to build the request, for example new PrintOrderRequest(15) sends
    /// IDNumBillOpen 15 inside a PrintOrder element.
    /// </summary>
    public PrintOrderRequest(long IDNumBillOpen) {
      this.IDNumBillOpen = IDNumBillOpen;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="PrintOrderResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class PrintOrderResponse {
    
    /// <summary>
    /// The outcome of PrintOrder arrives as a ResultValueOfstring in this field, under the element
    /// name PrintOrderResult.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring PrintOrderResult;
    
    public PrintOrderResponse() {
    }
    
    public PrintOrderResponse(OBERONCashRegisterService.ResultValueOfstring PrintOrderResult) {
      this.PrintOrderResult = PrintOrderResult;
    }
  }
  
  /// <summary>
  /// Unlike the scalar requests, this one carries a single argument object. The XML under the Arg
  /// element is set by the SetOrderVisibleIndexArg type, not by this class.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderVisibleIndex", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderVisibleIndexRequest {
    
    /// <summary>
    /// Arg is the element name, and it is null after the parameterless constructor until a
    /// SetOrderVisibleIndexArg is assigned.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.SetOrderVisibleIndexArg Arg;
    
    public SetOrderVisibleIndexRequest() {
    }
    
    public SetOrderVisibleIndexRequest(OBERONCashRegisterService.SetOrderVisibleIndexArg Arg) {
      this.Arg = Arg;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderVisibleIndexResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderVisibleIndexResponse {
    
    /// <summary>
    /// The result element is named after the field, SetOrderVisibleIndexResult, inside the
    /// SetOrderVisibleIndexResponse wrapper.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring SetOrderVisibleIndexResult;
    
    public SetOrderVisibleIndexResponse() {
    }
    
    public SetOrderVisibleIndexResponse(OBERONCashRegisterService.ResultValueOfstring SetOrderVisibleIndexResult) {
      this.SetOrderVisibleIndexResult = SetOrderVisibleIndexResult;
    }
  }
  
  /// <summary>
  /// Sends three values in a fixed order inside a SetOrderItemDateTimeTakeOut element. Changing an
  /// Order value moves that element's position in the XML.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemDateTimeTakeOut", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemDateTimeTakeOutRequest {
    
    /// <summary>
    /// Order=0 makes the order-item id the first child. It is 0 if the parameterless constructor is
    /// used and the field is never set.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public long IDNumOrderItem;
    
    /// <summary>
    /// Order=1 puts this flag second, right after the id.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
    public bool ClearDateTimeTakeOut;
    
    /// <summary>
    /// Order=2 puts this flag last, so it follows ClearDateTimeTakeOut in the message.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
    public bool SetDateTimeDelivery;
    
    public SetOrderItemDateTimeTakeOutRequest() {
    }
    
    /// <summary>
    /// The parameters follow the Order values. For example, (42, true, false) sends IDNumOrderItem
    /// 42, then ClearDateTimeTakeOut true, then SetDateTimeDelivery false. The two flags are both
    /// bool, so swapping their arguments still compiles but sends the values under the wrong
    /// element names.
    /// </summary>
    public SetOrderItemDateTimeTakeOutRequest(long IDNumOrderItem, bool ClearDateTimeTakeOut, bool SetDateTimeDelivery) {
      this.IDNumOrderItem = IDNumOrderItem;
      this.ClearDateTimeTakeOut = ClearDateTimeTakeOut;
      this.SetDateTimeDelivery = SetDateTimeDelivery;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemDateTimeTakeOutResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemDateTimeTakeOutResponse {
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring SetOrderItemDateTimeTakeOutResult;
    
    public SetOrderItemDateTimeTakeOutResponse() {
    }
    
    public SetOrderItemDateTimeTakeOutResponse(OBERONCashRegisterService.ResultValueOfstring SetOrderItemDateTimeTakeOutResult) {
      this.SetOrderItemDateTimeTakeOutResult = SetOrderItemDateTimeTakeOutResult;
    }
  }
  
  /// <summary>
  /// Same pattern as the take-out request but with two body members: the order-item id at Order=0
  /// and one flag at Order=1, wrapped in SetOrderItemDateTimeDelivery.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemDateTimeDelivery", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemDateTimeDeliveryRequest {
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public long IDNumOrderItem;
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
    public bool ClearDateTimeDelivery;
    
    public SetOrderItemDateTimeDeliveryRequest() {
    }
    
    /// <summary>
    /// For example, (7, false) sends IDNumOrderItem 7 followed by ClearDateTimeDelivery false.
    /// </summary>
    public SetOrderItemDateTimeDeliveryRequest(long IDNumOrderItem, bool ClearDateTimeDelivery) {
      this.IDNumOrderItem = IDNumOrderItem;
      this.ClearDateTimeDelivery = ClearDateTimeDelivery;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemDateTimeDeliveryResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemDateTimeDeliveryResponse {
    
    /// <summary>
    /// Holds the reply for the delivery-time call, read from the SetOrderItemDateTimeDeliveryResult
    /// element.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring SetOrderItemDateTimeDeliveryResult;
    
    public SetOrderItemDateTimeDeliveryResponse() {
    }
    
    public SetOrderItemDateTimeDeliveryResponse(OBERONCashRegisterService.ResultValueOfstring SetOrderItemDateTimeDeliveryResult) {
      this.SetOrderItemDateTimeDeliveryResult = SetOrderItemDateTimeDeliveryResult;
    }
  }
  
  /// <summary>
  /// Pairs an order-item id with free-form text, in that order, inside a
  /// SetOrderItemExternalSystemData wrapper.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemExternalSystemData", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemExternalSystemDataRequest {
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public long IDNumOrderItem;
    
    /// <summary>
    /// The field name, spelled ExternalSytemData, is the XML element name. Renaming it to any other
    /// spelling changes the element sent and can break the match with the service. A null value is
    /// kept as null by the constructor.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
    public string ExternalSytemData;
    
    public SetOrderItemExternalSystemDataRequest() {
    }
    
    /// <summary>
    /// The id goes first and the text second, matching Order 0 and 1.
    /// </summary>
    public SetOrderItemExternalSystemDataRequest(long IDNumOrderItem, string ExternalSytemData) {
      this.IDNumOrderItem = IDNumOrderItem;
      this.ExternalSytemData = ExternalSytemData;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="SetOrderItemExternalSystemDataResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class SetOrderItemExternalSystemDataResponse {
    
    /// <summary>
    /// Reply for the external-data call, with the same ResultValueOfstring shape as the other
    /// setter responses here.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring SetOrderItemExternalSystemDataResult;
    
    public SetOrderItemExternalSystemDataResponse() {
    }
    
    public SetOrderItemExternalSystemDataResponse(OBERONCashRegisterService.ResultValueOfstring SetOrderItemExternalSystemDataResult) {
      this.SetOrderItemExternalSystemDataResult = SetOrderItemExternalSystemDataResult;
    }
  }
  
  /// <summary>
  /// The wrapper is GetStockCards, and its only body value is a flag.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStockCards", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetStockCardsRequest {
    
    /// <summary>
    /// Defaults to false with the parameterless constructor, so a request built that way sends
    /// GetSmallImages false.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public bool GetSmallImages;
    
    public GetStockCardsRequest() {
    }
    
    public GetStockCardsRequest(bool GetSmallImages) {
      this.GetSmallImages = GetSmallImages;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStockCardsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetStockCardsResponse {
    
    /// <summary>
    /// Unlike the string results, this reply uses ResultValueOfArrayOfStockCardVItBpPfV, a result
    /// wrapper around an array of stock cards. The type name is used as it stands.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfArrayOfStockCardVItBpPfV GetStockCardsResult;
    
    public GetStockCardsResponse() {
    }
    
    public GetStockCardsResponse(OBERONCashRegisterService.ResultValueOfArrayOfStockCardVItBpPfV GetStockCardsResult) {
      this.GetStockCardsResult = GetStockCardsResult;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStockCardsLastUpdate", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetStockCardsLastUpdateRequest {
    
    /// <summary>
    /// The stock name is sent as the single string element StockName, and it is null unless set.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string StockName;
    
    public GetStockCardsLastUpdateRequest() {
    }
    
    public GetStockCardsLastUpdateRequest(string StockName) {
      this.StockName = StockName;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetStockCardsLastUpdateResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetStockCardsLastUpdateResponse {
    
    /// <summary>
    /// The reply comes back as a ResultValueOfstring under GetStockCardsLastUpdateResult.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring GetStockCardsLastUpdateResult;
    
    public GetStockCardsLastUpdateResponse() {
    }
    
    public GetStockCardsLastUpdateResponse(OBERONCashRegisterService.ResultValueOfstring GetStockCardsLastUpdateResult) {
      this.GetStockCardsLastUpdateResult = GetStockCardsLastUpdateResult;
    }
  }
  
  /// <summary>
  /// Carries menu categories as a ResultValueOfArrayOfMenuCategoryVItBpPfV inside a
  /// GetMenuCategoriesResponse wrapper. This class declares no arguments of its own.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetMenuCategoriesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetMenuCategoriesResponse {
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategoriesResult;
    
    public GetMenuCategoriesResponse() {
    }
    
    public GetMenuCategoriesResponse(OBERONCashRegisterService.ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategoriesResult) {
      this.GetMenuCategoriesResult = GetMenuCategoriesResult;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetOrderPrinterTextsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetOrderPrinterTextsResponse {
    
    /// <summary>
    /// Order printer texts arrive as an array-carrying result type, read from the
    /// GetOrderPrinterTextsResult element.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTextsResult;
    
    public GetOrderPrinterTextsResponse() {
    }
    
    public GetOrderPrinterTextsResponse(OBERONCashRegisterService.ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTextsResult) {
      this.GetOrderPrinterTextsResult = GetOrderPrinterTextsResult;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetPaymentTypesResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetPaymentTypesResponse {
    
    /// <summary>
    /// Payment types are returned the same way, as an array-carrying result under
    /// GetPaymentTypesResult.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypesResult;
    
    public GetPaymentTypesResponse() {
    }
    
    public GetPaymentTypesResponse(OBERONCashRegisterService.ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypesResult) {
      this.GetPaymentTypesResult = GetPaymentTypesResult;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetHotelAccounts", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetHotelAccountsRequest {
    
    /// <summary>
    /// The element is named HotelAccountsArg after the field, even though its type is
    /// GetHotelAccountsArg. The contents of that element come from the GetHotelAccountsArg type.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.GetHotelAccountsArg HotelAccountsArg;
    
    public GetHotelAccountsRequest() {
    }
    
    public GetHotelAccountsRequest(OBERONCashRegisterService.GetHotelAccountsArg HotelAccountsArg) {
      this.HotelAccountsArg = HotelAccountsArg;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetHotelAccountsResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetHotelAccountsResponse {
    
    /// <summary>
    /// Hotel accounts come back as a ResultValueOfArrayOfHotelAccountVItBpPfV, following the same
    /// array-result pattern as stock cards and payment types.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfArrayOfHotelAccountVItBpPfV GetHotelAccountsResult;
    
    public GetHotelAccountsResponse() {
    }
    
    public GetHotelAccountsResponse(OBERONCashRegisterService.ResultValueOfArrayOfHotelAccountVItBpPfV GetHotelAccountsResult) {
      this.GetHotelAccountsResult = GetHotelAccountsResult;
    }
  }
  
  /// <summary>
  /// Sends four strings inside a GetCashRegisterWeb wrapper. Their element names are the lowercase
  /// field names command, arg, guid and language, in Order 0 to 3.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetCashRegisterWeb", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetCashRegisterWebRequest {
    
    /// <summary>
    /// With no Name on the attribute, the element is written as lowercase command, so a capitalized
    /// rename would change the wire name.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string command;
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=1)]
    public string arg;
    
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=2)]
    public string guid;
    
    /// <summary>
    /// Order=3 makes language the last child, after guid.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=3)]
    public string language;
    
    public GetCashRegisterWebRequest() {
    }
    
    /// <summary>
    /// All four parameters are strings, so passing them out of sequence still compiles. For
    /// example, ("a", "b", "c", "d") sends command a, arg b, guid c, language d.
    /// </summary>
    public GetCashRegisterWebRequest(string command, string arg, string guid, string language) {
      this.command = command;
      this.arg = arg;
      this.guid = guid;
      this.language = language;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetCashRegisterWebTemplateFile", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetCashRegisterWebTemplateFileRequest {
    
    /// <summary>
    /// The template name is the only body element, templateName, inside a
    /// GetCashRegisterWebTemplateFile wrapper.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string templateName;
    
    public GetCashRegisterWebTemplateFileRequest() {
    }
    
    public GetCashRegisterWebTemplateFileRequest(string templateName) {
      this.templateName = templateName;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="ShowKitchenDisplay", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class ShowKitchenDisplayRequest {
    
    /// <summary>
    /// The route string is sent as the single route element. It stays null unless it is set by the
    /// constructor or assigned directly.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public string route;
    
    public ShowKitchenDisplayRequest() {
    }
    
    public ShowKitchenDisplayRequest(string route) {
      this.route = route;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="GetLoginSaltResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class GetLoginSaltResponse {
    
    /// <summary>
    /// The login salt is returned as a ResultValueOfstring under GetLoginSaltResult, inside a
    /// GetLoginSaltResponse wrapper.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring GetLoginSaltResult;
    
    public GetLoginSaltResponse() {
    }
    
    public GetLoginSaltResponse(OBERONCashRegisterService.ResultValueOfstring GetLoginSaltResult) {
      this.GetLoginSaltResult = GetLoginSaltResult;
    }
  }
  
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="LoginUserResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class LoginUserResponse {
    
    /// <summary>
    /// The LoginUser reply has the same single-string-result shape, under the element
    /// LoginUserResult.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.ResultValueOfstring LoginUserResult;
    
    public LoginUserResponse() {
    }
    
    public LoginUserResponse(OBERONCashRegisterService.ResultValueOfstring LoginUserResult) {
      this.LoginUserResult = LoginUserResult;
    }
  }
  
  /// <summary>
  /// Instead of separate fields, this request wraps one LoginDataParameters object in a LoginUserEx
  /// element, so the login values are laid out by that type.
  /// </summary>
  [global::System.Diagnostics.DebuggerStepThroughAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
  [global::System.ServiceModel.MessageContractAttribute(WrapperName="LoginUserEx", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
  public class LoginUserExRequest {
    
    /// <summary>
    /// The element name is the lowercase loginData. It is null after the parameterless constructor
    /// until a LoginDataParameters instance is assigned.
    /// </summary>
    [global::System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
    public OBERONCashRegisterService.LoginDataParameters loginData;
    
    public LoginUserExRequest() {
    }
    
    public LoginUserExRequest(OBERONCashRegisterService.LoginDataParameters loginData) {
      this.loginData = loginData;
    }
  }
}

#pragma warning restore 1591
