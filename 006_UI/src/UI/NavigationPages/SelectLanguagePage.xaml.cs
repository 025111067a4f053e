/*
 * Shows a language selection screen whose bindings come from a SelectLanguageViewModel built from
 * this page and the app engine. Callers can await PageClosedTask, which completes when the page
 * disappears. The hardware back button is sent to the view model's GoBack instead of the default
 * navigation.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using GARVETRA.UI.NavigationViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.NavigationPages;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectLanguagePage : ContentPage
{

    private const string CONST_ClassName = "SelectLanguagePage";

    private SelectLanguageViewModel _SelectLanguageViewModel;

    private AppEngine.AppEngine _AppEngine;

    /// <summary>
    /// Created in the constructor and completed with true when the page disappears.
    /// </summary>
    private TaskCompletionSource<bool> _TaskLanguageSelectEnded;

    public Task PageClosedTask => Task_LanguageSelectEnded.Task;

    private TaskCompletionSource<bool> Task_LanguageSelectEnded
    {
        get => _TaskLanguageSelectEnded;
        set
        {
            // Assigning the same instance again raises no notifications.
            if (object.Equals(Task_LanguageSelectEnded, value))
                return;

            _TaskLanguageSelectEnded = value;
            // PageClosedTask is derived from this source, so both names are raised.
            OnPropertyChanged(nameof(PageClosedTask));
            OnPropertyChanged(nameof(Task_LanguageSelectEnded));
        }
    }

    public SelectLanguagePage(AppEngine.AppEngine u_AppEngine)
    {

        try
        {
            InitializeComponent();

            _AppEngine = u_AppEngine;

            _SelectLanguageViewModel = new SelectLanguageViewModel(this, u_AppEngine);
            BindingContext = _SelectLanguageViewModel;

            Task_LanguageSelectEnded = new TaskCompletionSource<bool>();
        }
        catch (Exception e)
        {
            _AppEngine.TrackError(e, TraceEventType.Error, 3, 
                $"{CONST_ClassName} - SelectLanguagePage constructor: {e.Message}.");
        }
        
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        
        // TrySetResult is used because OnDisappearing can run more than once, and calls after the
        // first must not throw on the already completed task.
        Task_LanguageSelectEnded.TrySetResult(true);
    }

    protected override bool OnBackButtonPressed()
    {
        Device.BeginInvokeOnMainThread(async () =>
        {
            await _SelectLanguageViewModel.GoBack();
        });

        // Returning true stops the platform's default back handling and leaves navigation to
        // GoBack.
        return true;
    }
} 
