/*
 * Simulates a hotel room-card reader and writer with no hardware: written cards are recorded as
 * room numbers in a text file, and reads hand back a card built from that file. The constructor
 * loads the shared config, and InitAsync must run before any read or write because it sets the
 * file path both use. WriteAsync appends one room number per card it writes. ReadAsync returns the
 * last stored number and trims the file so earlier numbers come back on later reads. The dispenser
 * from AssemblyHelper drives each write and eject step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Helper;
using IXDENIA.Interface;
using IXDENIA.Sql;

namespace IXDENIA.CardRW.Demo3
{
    public class Main : ICardRW, IBase
    {
        /// <summary>
        /// Static, so every instance shares it, and each new Main overwrites it.
        /// </summary>
        internal static Config _Config;
        internal string _FileName;

        /// <summary>
        /// 卡片读写器
        /// </summary>
        private ICardRS _CardRS = AssemblyHelper.GetMain<ICardRS>();

        public Main()
        {
            _Config = AssemblyHelper.GetConfig<Config>(GetType().Namespace);
             
        }
        public Task InitAsync()
        {
            var path = Path.Combine(ConstHelper.PathBase, "CardRWDemo");
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // This stays null until InitAsync runs, and ReadAsync and WriteAsync depend on it.
            _FileName = Path.Combine(path, "db.txt");

            return Task.FromResult(true);
        }

        public void Erase(TRoomCard roomCard)
        {

        }

        public async Task<TRoomCard?> ReadAsync()
        {
            TRoomCard? room = null;
            try
            {
                await Task.Delay(1);

                var roomNo = "1001";

                // Example: a file holding "1001","1203" returns 1203 and leaves "1001". A file
                // holding only "1203" is not rewritten, so 1203 keeps coming back.
                if (File.Exists(_FileName))
                {
                    var lines = File.ReadAllLines(_FileName).ToList();
                    lines.RemoveAll(ii => string.IsNullOrEmpty(ii?.Trim()));

                    roomNo = lines.LastOrDefault() ?? "";
                    if (string.IsNullOrEmpty(roomNo))
                        roomNo = "1001";

                    var cntLines = lines.Count();
                    if (cntLines > 1)
                        File.WriteAllLines(_FileName, lines.Take(cntLines - 1));
                }

                // The stay runs from 14:00 yesterday to 14:00 today.
                room = new TRoomCard
                {
                    CardId = Guid.NewGuid().ToString(),
                    LockNo = roomNo,
                    DTCheckin = DateTime.Today.AddDays(-1).AddHours(14),
                    DTCheckout = DateTime.Today.AddHours(14),
                    IsMain = false,
                    RoomNo = roomNo,
                    ReferenceNo = Guid.NewGuid().ToString(),
                };
            }
            catch (System.Exception ex)
            {
                // Any failure is logged, and null is returned instead of a card.
                LogHelper.Write("读卡异常：" + ex.Message);
            }
            return room;
        }

        public async Task<List<TRoomCard>?> WriteAsync(TOrder order)
        {
            var items = new List<TRoomCard>();
            try
            {

                for (var i = 0; i < order.RoomCardQuantity; i++)
                {
                    // If the write step is refused, the cards made so far are returned.
                    if (!await _CardRS.SendToWriteAsync())
                        return items;
                    var roomCard = new TRoomCard
                    {
                        CardId = Guid.NewGuid().ToString(),
                        LockNo = order.RoomNo,
                        GuestName = i < order.InfoIdCards.Count ? order.InfoIdCards[i].TrueName : order.InfoIdCards[0].TrueName,
                        DTCheckin = order.DTCheckin,
                        DTCheckout = order.DTCheckout,
                        IsMain = order.RoomCardQuantity == 1 ? !order.IsMate : i == 0,
                        RoomNo = order.RoomNo,
                        ReferenceNo = order.ReferenceNo
                    };
                    items.Add(roomCard);
                    // The room number is saved before ejecting, and ReadAsync later reads it.
                    File.AppendAllLines(_FileName, new[] { roomCard.RoomNo });

                    //写卡完成轨迹
                    if (!await _CardRS.SendToTakeAsync())
                    {
                        LogHelper.Write("写卡-吐卡出错");

                        // The room number stays in the file even though null is returned.
                        items.Remove(roomCard);
                        return null;
                    }
                }
                return items;
            }
            finally
            {
                // The dispenser is closed on every exit, including exceptions.
                _CardRS.Close();
            }
        }
    }
}
