/*
 * The manifest's version and launch options, read before deciding whether files need checking.
 */
namespace SunriseLauncher.Models;

public class ManifestMetadata
{
    public string Version { get; set; }
    public List<LaunchOption> LaunchOptions { get; set; }
}
