/*
 * Declares an asynchronous contract for fetching a manifest's metadata and its list of files.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SunriseLauncher.Models;

namespace SunriseLauncher.Services
{
    public interface IManifest
    {
        public Task<ManifestMetadata> GetMetadataAsync();
        public Task<IList<ManifestFile>> GetFilesAsync();
    }
}
