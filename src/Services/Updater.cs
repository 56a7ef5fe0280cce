/*
 * Brings a server's install folder in line with its manifest and reports progress on the Server as
 * it goes. Files are checked only when verifying or when the manifest version differs from the
 * recorded one. A file is downloaded again only if it is missing or its MD5 differs. The version
 * is recorded once all files have been checked. Cancellation leaves the server Unchecked, and any
 * other failure leaves it in Error with the message shown.
 */
using System.Security.Cryptography;
using SunriseLauncher.Models;

namespace SunriseLauncher.Services;

public static class Updater
{
    static readonly HttpClient http = new HttpClient();

    public static async Task UpdateAsync(Server server, IManifest manifest, bool verify, CancellationToken token)
    {
        try
        {
            server.State = State.Updating;
            server.ProgressDesc = "Reading manifest";
            var metadata = await manifest.GetMetadataAsync();
            // Equal versions skip the file list: a server at 1.0 with a 1.0 manifest and verify
            // false goes straight to Ready.
            if (verify || metadata.Version != server.Version)
            {
                var files = await manifest.GetFilesAsync();
                server.ProgressValue = 0;
                server.ProgressMax = files.Count;
                foreach (var file in files)
                {
                    var path = Path.Combine(server.InstallPath, file.Path);
                    server.ProgressDesc = "Checking " + file.Path;
                    server.ProgressValueFile = 0;
                    server.ProgressMaxFile = file.Size;
                    // Convert.ToHexString yields uppercase, so the manifest hash is uppercased
                    // before comparing.
                    if (!File.Exists(path) || await Hash(path, token) != file.MD5.ToUpperInvariant())
                    {
                        server.ProgressDesc = "Downloading " + file.Path;
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using var input = await http.GetStreamAsync(file.URL, token);
                        using var output = File.Create(path);
                        var buffer = new byte[81920];
                        // The byte counter grows after each write and moves the per-file progress
                        // toward file.Size.
                        for (int read; (read = await input.ReadAsync(buffer, token)) > 0; server.ProgressValueFile += read)
                            await output.WriteAsync(buffer.AsMemory(0, read), token);
                    }
                    server.ProgressValue++;
                }
                server.Version = metadata.Version;
            }
            server.ProgressDesc = null;
            server.State = State.Ready;
        }
        catch (OperationCanceledException) when (token.IsCancellationRequested)
        {
            server.ProgressDesc = "Update cancelled";
            server.State = State.Unchecked;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            server.ProgressDesc = e.Message;
            server.State = State.Error;
        }
        // Reset after success and after every caught failure, so no stale per-file bar remains.
        server.ProgressMaxFile = 0;
    }

    static async Task<string> Hash(string path, CancellationToken token)
    {
        using var stream = File.OpenRead(path);
        return Convert.ToHexString(await MD5.HashDataAsync(stream, token));
    }
}
