/*
 * Reads a JSON manifest over HTTP, and its metadata and its file list share one download per
 * instance. File URLs are resolved against the manifest URL, so a relative entry such as
 * data/map.txt becomes a sibling of manifest.json. A failed download stays cached in the task, so
 * later calls on the same instance rethrow it.
 */
using System.Net.Http.Json;
using SunriseLauncher.Models;

namespace SunriseLauncher.Services;

public class JsonManifest : IManifest
{
    static readonly HttpClient http = new HttpClient();
    readonly string url;
    Task<Manifest> manifest;

    public JsonManifest(string url)
    {
        this.url = url;
    }

    class Manifest : ManifestMetadata
    {
        public List<ManifestFile> Files { get; set; }
    }

    // One GET per instance: an update asks for the metadata, then for the files.
    Task<Manifest> Load() => manifest ??= http.GetFromJsonAsync<Manifest>(url);

    public async Task<ManifestMetadata> GetMetadataAsync() => await Load();

    public async Task<IList<ManifestFile>> GetFilesAsync()
    {
        var files = (await Load()).Files;
        foreach (var file in files)
            file.URL = new Uri(new Uri(url), file.URL).ToString();
        return files;
    }
}
