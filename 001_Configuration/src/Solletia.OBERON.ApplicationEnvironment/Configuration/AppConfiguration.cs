/*
 * Holds one application-wide configuration object that builds and exposes four parts: common
 * settings, stock settings, company data and user info. The constructor creates all four in a
 * single try block. If one of those constructors throws, the message goes to the console and every
 * part after it stays null, so a getter can return null. Dispose only sets a flag and releases
 * nothing.
 */
using System;
using System.Diagnostics;
using Solletia.OBERON.ApplicationEnvironment.Common;

namespace Solletia.OBERON.ApplicationEnvironment;

public class AppConfiguration : IDisposable
{
    /*
     * Inits
     */
    public AppConfiguration()
    {
        try
        {
            // Passes this instance before the other three fields are assigned, so the
            // AppConfiguration_Common constructor must not read Stock, Company or UserInfo back
            // through it.
            prp_Common = new AppConfiguration_Common(this);
            prp_Stock = new AppConfiguration_Stock();
            prp_Company = new Common.Company();
            prp_UserInfo = new UserInfo();
        }
        catch (Exception e)
        {
            Console.WriteLine("AppConfiguration constructor Error " + e.Message);
        }
    }

    /*
     * Provide
     */

    public AppConfiguration_Common Common
    {
        [DebuggerStepThrough]
        get => prp_Common;
    }

    public AppConfiguration_Stock Stock
    {
        [DebuggerStepThrough]
        get => prp_Stock;
    }

    public UserInfo UserInfo
    {
        [DebuggerStepThrough]
        get => prp_UserInfo;
    }

    public Common.Company Company
    {
        get => prp_Company;
        // Company is the only part with a setter, so the whole company object can be replaced
        // after construction.
        set => prp_Company = value;
    }

    /*
     * Destructors
     */

    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            { }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    #region "Private"

    private AppConfiguration_Common prp_Common;
    private AppConfiguration_Stock prp_Stock;
    private UserInfo prp_UserInfo;
    private Common.Company prp_Company;

    private bool disposedValue;

    #endregion
}
