/*
 * Backs the add-server dialog. It holds the entered install path, manifest URL and chosen launch
 * option, lets the user pick a folder, and fills the launch option list from the manifest's
 * metadata.
 */
using System.Collections.ObjectModel;
using Avalonia.Platform.Storage;
using ReactiveUI;
using SunriseLauncher.Models;
using SunriseLauncher.Services;

namespace SunriseLauncher.ViewModels;

public class EditServerViewModel : ReactiveObject
{
    string installPath;
    LaunchOption launchOption;

    public string InstallPath { get => installPath; set => this.RaiseAndSetIfChanged(ref installPath, value); }
    public string ManifestURL { get; set; }
    public ObservableCollection<LaunchOption> LaunchOptions { get; } = new ObservableCollection<LaunchOption>();
    public LaunchOption LaunchOption { get => launchOption; set => this.RaiseAndSetIfChanged(ref launchOption, value); }

    public async Task BrowseInstallPath()
    {
        var folders = await App.MainWindow.StorageProvider.OpenFolderPickerAsync(new FolderPickerOpenOptions { Title = "Install Path" });
        // Cancelling the picker returns an empty list and keeps the current path.
        if (folders.Count > 0)
            InstallPath = folders[0].Path.LocalPath;
    }

    public async Task FindMetadata()
    {
        // Cleared first, so a failed lookup, such as one with an empty URL, leaves the list empty
        // rather than stale.
        LaunchOptions.Clear();
        try
        {
            foreach (var option in (await new JsonManifest(ManifestURL).GetMetadataAsync()).LaunchOptions)
                LaunchOptions.Add(option);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
    }
}
