// Stands in for the OBERON Cash Register Service (the maker's server): the host program, ASP.NET Core + SoapCore
// serving the contract at /data on the address given by --urls (127.0.0.1 only); Build() hosts it in-process.
using System;
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using OBERONCashRegisterService;
using Solletia.Basic.Security;
using SoapCore;

namespace OBERONServer
{
    public static class OBERONServerHost
    {
        public const string CONST_DefaultUrl = "http://127.0.0.1:5123";
        public const string CONST_ServicePath = "/data";

        /// <summary>
        /// Builds the server, not yet started. u_Url: on 127.0.0.1 (port 0 = a free port: read app.Urls after
        /// StartAsync); u_SeedPath: seed file (null = the built-in OBERONServerSeed.json); u_Mode: overrides the
        /// seed's CashRegisterWebServiceMode (MobileWaiter, Menu_ReadOnly, Menu_WithOrders, Menu_FoodDelivery).
        /// The service (its state) is app.Services.GetRequiredService&lt;OBERONService&gt;().
        /// </summary>
        public static WebApplication Build(string u_Url, string u_SeedPath = null, string u_Mode = null)
        {
            Uri lc_Url = new Uri(u_Url);
            if (!IPAddress.TryParse(lc_Url.Host, out IPAddress lc_Address) || !lc_Address.Equals(IPAddress.Loopback))
                throw new ArgumentException("The OBERON server stand-in listens on 127.0.0.1 only.", nameof(u_Url));

            OBERONServerSeed lc_Seed = OBERONServerSeed.Load(u_SeedPath);
            if (!string.IsNullOrWhiteSpace(u_Mode))
                lc_Seed.CompanySettings.CashRegisterWebServiceMode = Enum.Parse<AppConfiguration_Usercls_WebServicesOBERONCashRegisterenm_CashRegisterWebServiceMode>(u_Mode, true);

            WebApplicationBuilder lc_Builder = WebApplication.CreateBuilder(new WebApplicationOptions() { ContentRootPath = AppContext.BaseDirectory });
            lc_Builder.WebHost.UseUrls(u_Url);
            lc_Builder.Logging.SetMinimumLevel(LogLevel.Warning).AddFilter("OBERONServer", LogLevel.Information);
            lc_Builder.Services.AddHttpContextAccessor();
            lc_Builder.Services.AddSoapCore();
            lc_Builder.Services.AddSingleton(ls_Services => new OBERONService(lc_Seed, ls_Services.GetRequiredService<IHttpContextAccessor>(), ls_Services.GetRequiredService<ILogger<OBERONService>>()));

            WebApplication lc_App = lc_Builder.Build();
            ((IApplicationBuilder)lc_App).UseSoapEndpoint<OBERONService>(CONST_ServicePath, new SoapEncoderOptions(), SoapSerializer.DataContractSerializer);
            return lc_App;
        }

        /// <summary>
        /// dotnet run --project stubs/OBERONServer -- [--urls http://127.0.0.1:5123] [--seed FILE] [--mode Menu_WithOrders]
        /// (or the environment variables OBERONSERVER_URLS, OBERONSERVER_SEED, OBERONSERVER_MODE).
        /// </summary>
        public static void Main(string[] args)
        {
            IConfiguration lc_Options = new ConfigurationBuilder().AddEnvironmentVariables("OBERONSERVER_").AddCommandLine(args).Build();

            WebApplication lc_App = Build(lc_Options["urls"] ?? CONST_DefaultUrl, lc_Options["seed"], lc_Options["mode"]);
            lc_App.Start();
            Console.WriteLine("OBERON Cash Register Service stand-in at {0}{1} (Ctrl+C stops it)", string.Join(", ", lc_App.Urls), CONST_ServicePath);
            // The waiter login QR code of the device user, as the server prints it for the app's web-service settings.
            OBERONServerSeed.cls_User lc_User = OBERONServerSeed.Load(lc_Options["seed"]).Users.Find(ls_User => !string.IsNullOrEmpty(ls_User.Password));
            foreach (string ls_Url in lc_App.Urls)
                Console.WriteLine("Waiter login QR code: {0}", Crypto.EncryptText(string.Format("Type=9|S=0|IP={0}|U={1}|P={2}|", new Uri(ls_Url).Authority, lc_User.UserName, lc_User.Password), "WebService", Crypto.PDSAEncryptionTypes.AES));
            lc_App.WaitForShutdown();
        }
    }
}
