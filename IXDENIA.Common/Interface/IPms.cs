/*
 * Plug-in contract for startup, room-card saving and serial numbers. FilenameHandInput names the
 * program that KeyboardHelper toggles.
 */
using System.Threading.Tasks;
using IXDENIA.Sql;

namespace IXDENIA.Interface
{
    public interface IPms : IBase
    {
        string FilenameHandInput { get ; }
        Task StartAsync();
        Task SaveRoomCardAsync(TRoomCard item);
        Task<int> GetRoomCardSnAsync(string roomNo);

        /// <summary>
        /// 向PMS申请流水号
        /// </summary>
        /// <returns></returns>
        Task<bool> SaveRoomCardSnAsync(TOrder order, int sn);
    }
}
