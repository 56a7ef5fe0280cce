/*
 * One file to install: relative path, size, expected MD5 hex and download URL.
 */
namespace SunriseLauncher.Models;

public class ManifestFile
{
    public string Path { get; set; }
    public long Size { get; set; }
    public string MD5 { get; set; }
    public string URL { get; set; }
}
