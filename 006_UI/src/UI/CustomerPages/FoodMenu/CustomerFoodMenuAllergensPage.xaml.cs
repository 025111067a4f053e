/*
 * Builds a Xamarin.Forms page whose binding context is a view model created from the app engine
 * passed in, and disposes that view model when the page disappears. OnDisappearing calls
 * Dispose(), which calls Dispose(true), which disposes the view model once, guarded by a flag.
 * Exceptions in the constructor, OnDisappearing and Dispose are caught and passed to the engine's
 * TrackError with the class name and method name in the message.
 */
using GARVETRA.AppEngine;
using GARVETRA.UI.CustomerViewModels.FoodMenu;

using System;
using System.Diagnostics;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.CustomerPages.FoodMenu;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomerFoodMenuAllergensPage : ContentPage, IDisposable
{
    private const string CONST_ClassName = "CustomerFoodMenuAllergensPage";
    /// <summary>
    /// Created in the constructor and disposed in Dispose(bool); it stays null if the constructor
    /// fails before creating it.
    /// </summary>
    private CustomerFoodMenuAllergensViewModel? _CustomerFoodMenuAllergensViewModel = null;
    private readonly AppEngine.AppEngine? _AppEngine = null;
    /// <summary>
    /// Set once disposal has run, so later Dispose calls do nothing.
    /// </summary>
    private bool disposedValue;


    public CustomerFoodMenuAllergensPage(AppEngine.AppEngine u_AppEngine)
    {
        try
        {
            InitializeComponent();
            _AppEngine = u_AppEngine;

            // The view model gets this page and the engine, and is assigned as BindingContext only
            // after it exists, so the bindings resolve against it.
            _CustomerFoodMenuAllergensViewModel = new CustomerFoodMenuAllergensViewModel(this, _AppEngine);
            BindingContext = _CustomerFoodMenuAllergensViewModel;
        }
        catch (Exception e)
        {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Constructor: {1}.", CONST_ClassName, e.Message), true);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
    }
    protected override void OnDisappearing()
    {
        //***
        //*** 	Remarks:	. For pages that are pushed onto the screen's (navigation screens) we use overridden
        //***				OnDisappearing event to dispose objects.
        //***

        base.OnDisappearing();

        try
        {
            // Every disappearance disposes the view model here; repeated disappearances do nothing
            // more because of the flag.
            Dispose();
        }// try
        catch (Exception e)
        {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
            _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - OnDisappearing: {1}.", CONST_ClassName, e.Message), true);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
        }// catch
    }


    #region IDisposable Support
    /// <summary>
    /// Dispose is implemented like Microsoft recommends. Do not change this procedure!
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            try
            {
                if (disposing)
                {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                    _CustomerFoodMenuAllergensViewModel.Dispose();
#pragma warning restore CS8602 // Dereference of a possibly null reference.
                }// if
            }
            catch (Exception e)
            {
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                _AppEngine.TrackError(e, TraceEventType.Error, 3, string.Format("{0} - Dispose: {1}.", CONST_ClassName, e.Message), true);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
            }

            // Set outside the try, so a failed view model disposal still marks the page disposed
            // and is not retried.
            disposedValue = true;
        }// if (!disposedValue)
    }// protected virtual void Dispose(bool disposing)

    public void Dispose()
    {
       // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
       Dispose(true);
       GC.SuppressFinalize(this);
    }
    #endregion

}
