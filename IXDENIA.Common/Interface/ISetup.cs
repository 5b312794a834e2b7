/*
 * Contract for a startup routine that takes login and hotel-change flags.
 */
using System.Threading.Tasks;
using IXDENIA.Sql;

namespace IXDENIA.Interface
{
    public interface ISetup
    { 
        Task StartAsync(bool needLogin, bool needChangeHotel);
    }
}
