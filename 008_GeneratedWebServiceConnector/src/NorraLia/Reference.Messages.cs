using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace NorraLia
{
	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetMenuCategoriesResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetMenuCategoriesResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategoriesResult;

		public GetMenuCategoriesResponse()
		{
		}

		public GetMenuCategoriesResponse(ResultValueOfArrayOfMenuCategoryVItBpPfV GetMenuCategoriesResult)
		{
			this.GetMenuCategoriesResult = GetMenuCategoriesResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetOrderPrinterTextsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetOrderPrinterTextsResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTextsResult;

		public GetOrderPrinterTextsResponse()
		{
		}

		public GetOrderPrinterTextsResponse(ResultValueOfArrayOfOrderPrinterTextVItBpPfV GetOrderPrinterTextsResult)
		{
			this.GetOrderPrinterTextsResult = GetOrderPrinterTextsResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetPaymentTypesResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetPaymentTypesResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypesResult;

		public GetPaymentTypesResponse()
		{
		}

		public GetPaymentTypesResponse(ResultValueOfArrayOfPaymentTypeVItBpPfV GetPaymentTypesResult)
		{
			this.GetPaymentTypesResult = GetPaymentTypesResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetDeliveryShippingRatesResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetDeliveryShippingRatesResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRatesResult;

		public GetDeliveryShippingRatesResponse()
		{
		}

		public GetDeliveryShippingRatesResponse(ResultValueOfArrayOfDeliveryShippingRateVItBpPfV GetDeliveryShippingRatesResult)
		{
			this.GetDeliveryShippingRatesResult = GetDeliveryShippingRatesResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetDeliveryTime", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetDeliveryTimeRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public GetDeliveryTimeArg Arg;

		public GetDeliveryTimeRequest()
		{
		}

		public GetDeliveryTimeRequest(GetDeliveryTimeArg Arg)
		{
			this.Arg = Arg;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetDeliveryTimeResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetDeliveryTimeResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfint GetDeliveryTimeResult;

		public GetDeliveryTimeResponse()
		{
		}

		public GetDeliveryTimeResponse(ResultValueOfint GetDeliveryTimeResult)
		{
			this.GetDeliveryTimeResult = GetDeliveryTimeResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetFoodMenuInfo", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetFoodMenuInfoRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string u_FoodMenuName;

		public GetFoodMenuInfoRequest()
		{
		}

		public GetFoodMenuInfoRequest(string u_FoodMenuName)
		{
			this.u_FoodMenuName = u_FoodMenuName;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetFoodMenuInfoResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetFoodMenuInfoResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfoResult;

		public GetFoodMenuInfoResponse()
		{
		}

		public GetFoodMenuInfoResponse(ResultValueOfFoodMenuInfoVItBpPfV GetFoodMenuInfoResult)
		{
			this.GetFoodMenuInfoResult = GetFoodMenuInfoResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetHotelAccounts", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetHotelAccountsRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public GetHotelAccountsArg HotelAccountsArg;

		public GetHotelAccountsRequest()
		{
		}

		public GetHotelAccountsRequest(GetHotelAccountsArg HotelAccountsArg)
		{
			this.HotelAccountsArg = HotelAccountsArg;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetHotelAccountsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetHotelAccountsResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfHotelAccountVItBpPfV GetHotelAccountsResult;

		public GetHotelAccountsResponse()
		{
		}

		public GetHotelAccountsResponse(ResultValueOfArrayOfHotelAccountVItBpPfV GetHotelAccountsResult)
		{
			this.GetHotelAccountsResult = GetHotelAccountsResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetCashRegisterWeb", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetCashRegisterWebRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string command;

		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
		public string arg;

		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
		public string guid;

		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
		public string language;

		public GetCashRegisterWebRequest()
		{
		}

		public GetCashRegisterWebRequest(string command, string arg, string guid, string language)
		{
			this.command = command;
			this.arg = arg;
			this.guid = guid;
			this.language = language;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetCashRegisterWebTemplateFile", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetCashRegisterWebTemplateFileRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string templateName;

		public GetCashRegisterWebTemplateFileRequest()
		{
		}

		public GetCashRegisterWebTemplateFileRequest(string templateName)
		{
			this.templateName = templateName;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "ShowKitchenDisplay", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class ShowKitchenDisplayRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string route;

		public ShowKitchenDisplayRequest()
		{
		}

		public ShowKitchenDisplayRequest(string route)
		{
			this.route = route;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetLoginSaltResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetLoginSaltResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfstring GetLoginSaltResult;

		public GetLoginSaltResponse()
		{
		}

		public GetLoginSaltResponse(ResultValueOfstring GetLoginSaltResult)
		{
			this.GetLoginSaltResult = GetLoginSaltResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "LoginUserResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class LoginUserResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfstring LoginUserResult;

		public LoginUserResponse()
		{
		}

		public LoginUserResponse(ResultValueOfstring LoginUserResult)
		{
			this.LoginUserResult = LoginUserResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "LoginUserEx", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class LoginUserExRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public LoginDataParameters loginData;

		public LoginUserExRequest()
		{
		}

		public LoginUserExRequest(LoginDataParameters loginData)
		{
			this.loginData = loginData;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "LoginUserExResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class LoginUserExResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfstring LoginUserExResult;

		public LoginUserExResponse()
		{
		}

		public LoginUserExResponse(ResultValueOfstring LoginUserExResult)
		{
			this.LoginUserExResult = LoginUserExResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "IsLogin", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class IsLoginRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string GUID;

		public IsLoginRequest()
		{
		}

		public IsLoginRequest(string GUID)
		{
			this.GUID = GUID;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "IsLoginResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class IsLoginResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public bool IsLoginResult;

		public IsLoginResponse()
		{
		}

		public IsLoginResponse(bool IsLoginResult)
		{
			this.IsLoginResult = IsLoginResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetUsersLoggedOnWebServiceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetUsersLoggedOnWebServiceResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfArrayOfLoggedWebServiceUserInfoVItBpPfV GetUsersLoggedOnWebServiceResult;

		public GetUsersLoggedOnWebServiceResponse()
		{
		}

		public GetUsersLoggedOnWebServiceResponse(ResultValueOfArrayOfLoggedWebServiceUserInfoVItBpPfV GetUsersLoggedOnWebServiceResult)
		{
			this.GetUsersLoggedOnWebServiceResult = GetUsersLoggedOnWebServiceResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "Logout", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class LogoutRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string GUID;

		public LogoutRequest()
		{
		}

		public LogoutRequest(string GUID)
		{
			this.GUID = GUID;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "LogoutResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class LogoutResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfstring LogoutResult;

		public LogoutResponse()
		{
		}

		public LogoutResponse(ResultValueOfstring LogoutResult)
		{
			this.LogoutResult = LogoutResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "UploadApplicationLogResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class UploadApplicationLogResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfstring UploadApplicationLogResult;

		public UploadApplicationLogResponse()
		{
		}

		public UploadApplicationLogResponse(ResultValueOfstring UploadApplicationLogResult)
		{
			this.UploadApplicationLogResult = UploadApplicationLogResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetLicence", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetLicenceRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public long ID;

		public GetLicenceRequest()
		{
		}

		public GetLicenceRequest(long ID)
		{
			this.ID = ID;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetLicenceResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetLicenceResponse
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public ResultValueOfLicenceVItBpPfV GetLicenceResult;

		public GetLicenceResponse()
		{
		}

		public GetLicenceResponse(ResultValueOfLicenceVItBpPfV GetLicenceResult)
		{
			this.GetLicenceResult = GetLicenceResult;
		}
	}

	[DebuggerStepThrough]
	[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
	[MessageContract(WrapperName = "GetLicences", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
	public class GetLicencesRequest
	{
		[MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
		public string AppName;

		public GetLicencesRequest()
		{
		}

		public GetLicencesRequest(string AppName)
		{
			this.AppName = AppName;
		}
	}
}
