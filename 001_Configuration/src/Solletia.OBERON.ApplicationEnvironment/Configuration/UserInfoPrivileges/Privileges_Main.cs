/*
 * Groups a user's privileges, currently only the stock privileges. The constructor calls Clear,
 * which creates a fresh Privileges_Stock, so a new instance starts with every stock flag false.
 * Any exception from Clear is written to the console instead of propagating. Dispose only sets a
 * flag and suppresses finalization.
 */
using System;

namespace Solletia.OBERON.ApplicationEnvironment.UserInfoPrivileges;

public class Privileges_Main : IDisposable
{
    /*
     * ======================================================================================================================
     *
     * Initialization
     * 
     ======================================================================================================================
     */

    public Privileges_Main()
    {
        try
        {
            // Clear has its own try/catch, so this outer catch only sees errors outside it.
            Clear();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    ///   Stock
    /// </summary>
    public Privileges_Stock Stock
    {
        get => prp_Stock;
        set => prp_Stock = value;
    }

    /*
     * ======================================================================================================================
     *
     * Methods
     * 
     ======================================================================================================================
     */

    public void Clear()
    {
        try
        {
            // Creates a new object instead of resetting the old one. Code holding the previous
            // Stock reference keeps its old flag values.
            prp_Stock = new Privileges_Stock();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    /*
     * ======================================================================================================================
     *
     * Destructors
     * 
     ======================================================================================================================
    */

    protected virtual void Dispose(bool disposing)
    {
        // The flag makes a second Dispose call do nothing, and there is no managed state to
        // release when disposing is true.
        if (!disposedValue)
        {
            if (disposing)
            { }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        // Не изменяйте этот код.  Разместите код очистки выше в методе Dispose(bool disposing).
        Dispose(true);
        // Runs after Dispose(true) and tells the runtime that no finalizer needs to run for this
        // object once it has been disposed.
        GC.SuppressFinalize(this);
    }

    /*
     * ======================================================================================================================
     *
     * Privates
     * 
     ======================================================================================================================
     */

    private Privileges_Stock prp_Stock;

    #region "IDisposable Support"

    // Для определения избыточных вызовов

    private bool disposedValue;

    #endregion

}
