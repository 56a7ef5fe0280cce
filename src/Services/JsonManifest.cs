using System.Net.Http.Json;
using SunriseLauncher.Models;

namespace SunriseLauncher.Services;

public class JsonManifest : IManifest
{
    static readonly HttpClient http = new HttpClient();
    readonly string url;

    public JsonManifest(string url)
    {
        this.url = url;
    }

    class Manifest : ManifestMetadata
    {
        public List<ManifestFile> Files { get; set; }
    }

    public async Task<ManifestMetadata> GetMetadataAsync() => await http.GetFromJsonAsync<Manifest>(url);

    public async Task<IList<ManifestFile>> GetFilesAsync()
    {
        var files = (await http.GetFromJsonAsync<Manifest>(url)).Files;
        foreach (var file in files)
            file.URL = new Uri(new Uri(url), file.URL).ToString();
        return files;
    }
}
