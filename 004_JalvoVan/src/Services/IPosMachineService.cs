/*
 * Talks to the server about this POS machine: gets the server machine name, registers the machine,
 * fetches new messages addressed to a target machine name, and pings an ip.
 */
using System.Threading.Tasks;
using Brimera.Objects;

namespace JalvoVan.Services
{
    public interface IPosMachineService
    {
        Task<string> GetServerMachineNameAsync();
        Task<PosMachine> RegisterPosMachineToServerAsync(PosMachine posMachine);
        Task<Message[]> GetNewMessagesAsync(string targetPosMachine);
        Task<string> PingAsync(string ip);
    }
}
