/*
 * Drives the main server list: it adds servers through the edit dialog, then updates, cancels and
 * launches them. Each update gets a new manifest reader and a new cancellation source stored on
 * its server, so cancelling affects only that server's latest update.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using ReactiveUI;
using SunriseLauncher.Models;
using SunriseLauncher.Services;
using SunriseLauncher.Views;

namespace SunriseLauncher.ViewModels;

public class ServerListViewModel : ReactiveObject
{
    Server selectedItem;

    public ObservableCollection<Server> Items { get; } = new ObservableCollection<Server>();
    public Server SelectedItem { get => selectedItem; set => this.RaiseAndSetIfChanged(ref selectedItem, value); }

    public async Task OpenAddDialog()
    {
        var edit = new EditServerViewModel();
        var result = await new EditServerView { DataContext = edit }.ShowDialog<object>(App.MainWindow);
        // Only a dialog result equal to the string "save" adds the server; any other way of
        // closing discards the input.
        if (result as string == "save")
            Items.Add(new Server { InstallPath = edit.InstallPath, ManifestURL = edit.ManifestURL, LaunchOption = edit.LaunchOption });
    }

    public Task VerifyFiles() => SelectedItem == null ? Task.CompletedTask : Update(SelectedItem, true);

    /// <summary>
    /// Updates every server at the same time without forcing verification, so servers on the
    /// current version download nothing.
    /// </summary>
    public Task RefreshServers() => Task.WhenAll(Items.Select(server => Update(server, false)));

    public void CancelUpdate() => SelectedItem?.Cancellation?.Cancel();

    public void Launch()
    {
        var server = SelectedItem;
        if (server == null)
            return;
        try
        {
            // The process starts in the install folder, so a relative argument such as a script
            // name resolves there.
            Process.Start(new ProcessStartInfo(Path.Combine(server.InstallPath, server.LaunchOption.Path), server.LaunchOption.Args) { WorkingDirectory = server.InstallPath });
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }

    Task Update(Server server, bool verify)
    {
        server.Cancellation = new CancellationTokenSource();
        return Updater.UpdateAsync(server, new JsonManifest(server.ManifestURL), verify, server.Cancellation.Token);
    }
}
