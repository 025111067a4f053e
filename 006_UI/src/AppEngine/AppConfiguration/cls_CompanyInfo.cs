/*
 * Holds the company's display details, filled by FromCompany from the cash register service's
 * company record. The text fields are copied one to one. The logo becomes an image source that
 * reads either the service's image bytes or a default image embedded in the assembly. A logo
 * failure is logged on its own, so the text fields stay set even when the image cannot be
 * prepared.
 */
using GARVETRA.AppEngine;
using System;
using System.Diagnostics;
using System.IO;
using Xamarin.Forms;

namespace GARVETRA.AppEngine.AppConfiguration
{
    public class cls_CompanyInfo
    {
        #region ClassName
        private const string CONST_ClassName = "CompanyInfo";
        #endregion

        #region Properties Get and Set

        public string Name { get; set; }
        public string Address_Street { get; set; }
        public string Address_PostalCode { get; set; }
        public string Address_City { get; set; }
        public string Address_Country { get; set; }
        public string IdentificationNumber { get; set; }
        public string IdentificationNumber_VAT { get; set; }
        public string IdentificationNumber_TAX { get; set; }
        public string PhoneNumber { get; set; }
        public string Contact_Person { get; set; }
        public string WebPage { get; set; }
        public string Email { get; set; }
        public string Branch_Name { get; set; }
        public string GPS_Coordinates { get; set; }
        public ImageSource LogoImage { get; set; }

        /// <summary>
        /// Overwrites every property from the service object; a null service object throws on the
        /// first access and is only logged, leaving all values unchanged.
        /// </summary>
        public void FromCompany(AppEngine u_AppEngine, OBERONCashRegisterService.CompanyInfo u_Ws_CompanyInfo)
        {
            try
            {
                Name = u_Ws_CompanyInfo.Name;
                Branch_Name = u_Ws_CompanyInfo.Branch_Name;
                IdentificationNumber = u_Ws_CompanyInfo.IdentificationNumber;
                IdentificationNumber_VAT = u_Ws_CompanyInfo.IdentificationNumber_VAT;
                IdentificationNumber_TAX = u_Ws_CompanyInfo.IdentificationNumber_TAX;
                Address_Street = u_Ws_CompanyInfo.Address_Street;
                Address_PostalCode = u_Ws_CompanyInfo.Address_PostalCode;
                Address_City = u_Ws_CompanyInfo.Address_City;
                Address_Country = u_Ws_CompanyInfo.Address_Country;
                WebPage = u_Ws_CompanyInfo.WebPage;
                PhoneNumber = u_Ws_CompanyInfo.PhoneNumber;
                Contact_Person = u_Ws_CompanyInfo.Contact_Person;
                Email = u_Ws_CompanyInfo.Email;
                GPS_Coordinates = u_Ws_CompanyInfo.GPS_Coordinates;
                try
                {
                    if (u_Ws_CompanyInfo.LogoImage != null)
                    {
                        // The stream factory creates a new MemoryStream over the byte array on
                        // every call, so each time the image source reads the image it gets a
                        // fresh stream at position zero.
                        LogoImage = ImageSource.FromStream
                                    (() =>
                                    {
                                        return new MemoryStream(u_Ws_CompanyInfo.LogoImage);
                                    });
                    }
                    else
                    {
                        // With no logo bytes, the default image is read from an embedded resource,
                        // so this path needs that resource name to exist in the assembly.
                        LogoImage = ImageSource.FromStream(() => GetType().Assembly.GetManifestResourceStream("GARVETRA.Resources.DemoData.eMenu_Default_CompanyInfo.png"));
                    }
                }
                catch (Exception ex)
                {
                    u_AppEngine.Logger.TraceEvent(System.Diagnostics.TraceEventType.Error, 1, "{0} - ConvertLogoImage error: {1}.", CONST_ClassName, ex.Message);
                }
            }
            catch (Exception ex)
            {
                u_AppEngine.Logger.TraceEvent(TraceEventType.Error, 1, "{0} - FromCompany error: {1}.", CONST_ClassName, ex.Message);
            }
        }
        #endregion
    }
}
