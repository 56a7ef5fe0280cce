/*
 * Starts the Avalonia desktop app by loading its XAML and then opening a main window bound to a
 * new server list view model.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using SunriseLauncher.ViewModels;
using SunriseLauncher.Views;

namespace SunriseLauncher;

public class App : Application
{
    /// <summary>
    /// Returns null when the app is not running under a classic desktop lifetime.
    /// </summary>
    public static Window MainWindow => (Current.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            desktop.MainWindow = new MainWindow { DataContext = new ServerListViewModel() };
        base.OnFrameworkInitializationCompleted();
    }
}
