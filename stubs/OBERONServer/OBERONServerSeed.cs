// Stands in for the OBERON Cash Register Service (the maker's server): the seed data (OBERONServerSeed.json) as the
// part 008 contract types, plus the stand-in's own records of users and hotel key cards.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using OBERONCashRegisterService;

namespace OBERONServer
{
    public class OBERONServerSeed
    {
        #region ' Records '

        public class cls_User
        {
            public string UserName { get; set; }
            public string Name { get; set; }
            public string Password { get; set; }
            public string PIN { get; set; }
        }

        public class cls_HotelAccount
        {
            public string KeyCardNumber { get; set; }
            public HotelAccount Account { get; set; }
        }

        #endregion

        #region ' Data '

        public VersionInfo Version { get; set; }
        public CompanyInfo CompanyInfo { get; set; }
        public CompanySettings CompanySettings { get; set; }
        public List<cls_User> Users { get; set; } = new List<cls_User>();
        public Language[] Languages { get; set; } = new Language[0];
        public BillOpenDefinition[] BillOpenDefinitions { get; set; } = new BillOpenDefinition[0];
        public MenuCategory[] MenuCategories { get; set; } = new MenuCategory[0];
        public List<StockCard> StockCards { get; set; } = new List<StockCard>();
        public List<StockCardDetail> StockCardDetails { get; set; } = new List<StockCardDetail>();
        public List<OrderPrinterText> OrderPrinterTexts { get; set; } = new List<OrderPrinterText>();
        public PaymentType[] PaymentTypes { get; set; } = new PaymentType[0];
        public DeliveryShippingRate[] DeliveryShippingRates { get; set; } = new DeliveryShippingRate[0];
        public List<cls_HotelAccount> HotelAccounts { get; set; } = new List<cls_HotelAccount>();
        public FoodMenuInfo FoodMenuInfo { get; set; }

        #endregion

        #region ' Load '

        /// <summary>
        /// Reads the seed file; null = the copy of OBERONServerSeed.json built into the stand-in.
        /// </summary>
        public static OBERONServerSeed Load(string u_SeedPath = null)
        {
            JsonSerializerOptions lc_Options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true,
                ReadCommentHandling = JsonCommentHandling.Skip,
                AllowTrailingCommas = true,
            };
            lc_Options.Converters.Add(new JsonStringEnumConverter());

            using (Stream lc_Stream = u_SeedPath == null
                ? typeof(OBERONServerSeed).Assembly.GetManifestResourceStream("OBERONServerSeed.json")
                : File.OpenRead(u_SeedPath))
            {
                OBERONServerSeed lc_Seed = JsonSerializer.Deserialize<OBERONServerSeed>(lc_Stream, lc_Options);
                if (lc_Seed.CompanySettings == null || lc_Seed.Version == null)
                    throw new InvalidDataException("The seed data has no Version or CompanySettings.");

                // Accounting period: the current calendar year, unless the seed names one.
                int lc_Year = DateTime.Now.Year;
                lc_Seed.CompanySettings.AccountingPeriod ??= new AccountingPeriod()
                {
                    Name = lc_Year.ToString(CultureInfo.InvariantCulture),
                    DateBegin = string.Format(CultureInfo.InvariantCulture, "{0}-01-01T00:00:00", lc_Year),
                    DateEnd = string.Format(CultureInfo.InvariantCulture, "{0}-12-31T00:00:00", lc_Year),
                };
                return lc_Seed;
            }
        }

        #endregion
    }
}
