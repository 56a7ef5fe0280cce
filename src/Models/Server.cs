/*
 * Holds one configured server and the live update status that the updater writes and the views
 * display. The plain settings change without notifications, while State and the progress fields
 * raise ReactiveUI change events so bound controls refresh. ProgressMax and ProgressValue count
 * files, and the File pair counts bytes of the file being checked or downloaded. Version records
 * the manifest version of the last completed update.
 */
using ReactiveUI;

namespace SunriseLauncher.Models;

public class Server : ReactiveObject
{
    State state;
    string progressDesc;
    int progressMax, progressValue;
    long progressMaxFile, progressValueFile;

    public string InstallPath { get; set; }
    public string ManifestURL { get; set; }
    public LaunchOption LaunchOption { get; set; }
    public string Version { get; set; }
    public CancellationTokenSource Cancellation { get; set; }

    public State State { get => state; set => this.RaiseAndSetIfChanged(ref state, value); }
    public string ProgressDesc { get => progressDesc; set => this.RaiseAndSetIfChanged(ref progressDesc, value); }
    public int ProgressMax { get => progressMax; set => this.RaiseAndSetIfChanged(ref progressMax, value); }
    public int ProgressValue { get => progressValue; set => this.RaiseAndSetIfChanged(ref progressValue, value); }
    public long ProgressMaxFile { get => progressMaxFile; set => this.RaiseAndSetIfChanged(ref progressMaxFile, value); }
    public long ProgressValueFile { get => progressValueFile; set => this.RaiseAndSetIfChanged(ref progressValueFile, value); }
}
