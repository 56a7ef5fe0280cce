/*
 * Tests the launcher against a local HTTP listener and uses a headless Avalonia app so the window
 * tests run without a display. Each test adds servers with their own temporary install folders to
 * a fresh list view model. The tests then drive updates, cancellation, launching and the dialogs
 * through that view model.
 */
using System.Net;
using System.Net.Sockets;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using SunriseLauncher.Models;
using SunriseLauncher.ViewModels;
using SunriseLauncher.Views;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(SunriseLauncher.Tests.LauncherTests))]

namespace SunriseLauncher.Tests;

public class LauncherTests
{
    static readonly string stubs = AppContext.BaseDirectory + "stubs";
    static readonly string manifestURL;
    readonly ServerListViewModel list = new ServerListViewModel();

    // Serves stubs/ on 127.0.0.1 as the stub host does.
    static LauncherTests()
    {
        // A throwaway listener finds a free port, which is released just before HttpListener binds
        // it.
        var socket = new TcpListener(IPAddress.Loopback, 0);
        socket.Start();
        var host = new HttpListener();
        host.Prefixes.Add($"http://127.0.0.1:{((IPEndPoint)socket.LocalEndpoint).Port}/");
        socket.Stop();
        host.Start();
        manifestURL = host.Prefixes.Single() + "manifest.json";
        Task.Run(() =>
        {
            while (true)
            {
                var context = host.GetContext();
                // The request path maps straight onto the stubs folder, so /manifest.json serves
                // stubs/manifest.json.
                context.Response.Close(File.ReadAllBytes(stubs + context.Request.Url.AbsolutePath), false);
            }
        });
    }

    /// <summary>
    /// Found on the type named by the assembly attribute and used to build the headless test app.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions());

    Server AddServer(string url = null, string version = null)
    {
        // A separate temporary folder keeps each server's install apart, and the URL defaults to
        // the stub manifest.
        var server = new Server { InstallPath = Directory.CreateTempSubdirectory().FullName, ManifestURL = url ?? manifestURL, Version = version };
        list.Items.Add(server);
        list.SelectedItem = server;
        return server;
    }

    [AvaloniaFact]
    public void Start_MainWindowAndEditServerViewLoad()
    {
        var main = new MainWindow { DataContext = list };
        main.Show();
        Assert.IsType<ServerListView>(main.Content);
        var edit = new EditServerView();
        edit.Show();
        Assert.NotNull(edit.FindControl<Button>("saveButton").Command);
    }

    [Fact]
    public async Task AddServer_FindMetadataListsLaunchOptions()
    {
        var edit = new EditServerViewModel { ManifestURL = manifestURL };
        await edit.FindMetadata();
        // LaunchOption.ToString returns Name, so the join lists the option names.
        Assert.Equal("Play, Play windowed", string.Join(", ", edit.LaunchOptions));
        // An empty URL makes the manifest read throw, and FindMetadata swallows that, leaving no
        // options.
        edit.ManifestURL = "";
        await edit.FindMetadata();
        Assert.Empty(edit.LaunchOptions);
    }

    [Fact]
    public async Task VerifyFiles_DownloadsMissingAndChangedFiles()
    {
        var server = AddServer();
        File.WriteAllText(server.InstallPath + "/game.sh", "changed");
        var kept = server.InstallPath + "/readme.txt";
        File.Copy(stubs + "/readme.txt", kept);
        // An old timestamp shows that the matching file was left untouched rather than rewritten.
        File.SetLastWriteTimeUtc(kept, DateTime.UnixEpoch);
        await list.VerifyFiles();
        Assert.Equal((State.Ready, "1.0", DateTime.UnixEpoch), (server.State, server.Version, File.GetLastWriteTimeUtc(kept)));
        foreach (var file in new[] { "/game.sh", "/data/map.txt" })
            Assert.Equal(File.ReadAllText(stubs + file), File.ReadAllText(server.InstallPath + file));

        // Nothing is expected to listen on port 1, so the request fails and the Error path runs.
        server = AddServer("http://127.0.0.1:1/manifest.json");
        await list.VerifyFiles();
        Assert.Equal(State.Error, server.State);
        Assert.NotEmpty(server.ProgressDesc);
    }

    [Fact]
    public async Task RefreshServers_SameVersionDownloadsNothing()
    {
        // Version 1.0 matches the stub manifest, so no files are fetched and the folder stays
        // empty.
        var server = AddServer(version: "1.0");
        await list.RefreshServers();
        Assert.Equal((State.Ready, 0), (server.State, Directory.GetFiles(server.InstallPath).Length));
    }

    [Fact]
    public async Task CancelUpdate_LeavesServerUnchecked()
    {
        var server = AddServer();
        var update = list.VerifyFiles();
        // Cancels right after the update starts, so the cancelled outcome is expected instead of
        // Ready.
        list.CancelUpdate();
        await update;
        Assert.Equal((State.Unchecked, "Update cancelled"), (server.State, server.ProgressDesc));
    }

    [Fact]
    public async Task Launch_RunsTheGameWithTheOptionsArgs()
    {
        var server = AddServer();
        // /bin/sh is absolute, so Path.Combine keeps it, and game.sh runs from the install folder.
        server.LaunchOption = new LaunchOption { Path = "/bin/sh", Args = "game.sh play" };
        await list.VerifyFiles();
        list.Launch();
        // Launch does not wait for the process, so the test gives the script time to write
        // launched.txt.
        await Task.Delay(2000);
        Assert.Equal("play\n", File.ReadAllText(server.InstallPath + "/launched.txt"));
    }

    [Fact]
    public void StateConverters_MapStateToBool()
    {
        // Every State value is run through all three converters and compared with the expected
        // booleans in order.
        foreach (var state in Enum.GetValues<State>())
            Assert.Equal(new object[] { state == State.Ready, state != State.Updating, state == State.Updating },
                new FuncValueConverter<State, bool>[] { new StateConverterReady(), new StateConverterNotUpdating(), new StateConverterUpdating() }.Select(c => c.Convert(state, null, null, null)));
    }
}
