/*
 * Fetches the list of Konfigurace entries in one asynchronous call.
 */
using Alriren.Desktop.Business.Models;

namespace Alriren.Desktop.Services.Interfaces
{
    public interface IConfigurationService
    {
        Task<IEnumerable<Konfigurace>> GetConfiguration();
    }
}
