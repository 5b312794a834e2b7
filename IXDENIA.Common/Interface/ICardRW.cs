/*
 * Contract for a card read/write plug-in, with default methods that store written cards in the
 * database. WriteAndSaveDbAsync calls WriteAsync, stamps each returned card with the current hotel
 * id, replaces stored cards that have the same CardId, bumps a summary counter and adds the new
 * rows. EraseAndSave erases a card, marks its row as recycled and counts it. Implementers supply
 * WriteAsync, ReadAsync and Erase, and InitAsync does nothing by default.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Sql;

namespace IXDENIA.Interface
{
    public interface ICardRW : IBase
    {
        Task<List<TRoomCard>> WriteAsync(TOrder order);
        Task<TRoomCard> ReadAsync();
        void Erase(TRoomCard roomCard);
        public Task InitAsync()
        {
            return Task.CompletedTask;
        }

        public async Task<int> WriteAndSaveDbAsync(TOrder order)
        {
            var items = await WriteAsync(order);
            // The condition is false for both a null and an empty list, so nothing is saved and 0
            // is returned.
            if (items?.Count > 0)
            {
                items.ForEach(ii =>
                {
                    ii.HotelId = DB22.Hotel.Id;
                });

                using var db = new DB22();

                // Any database error inside this block is logged and not rethrown, so the method
                // still returns the number of written cards.
                try
                {
                    //先删除已经存在的房卡
                    var cards = await db.RoomCards.Where(ii =>
                     ii.HotelId == DB22.Hotel.Id
                      && ii.CardId.Length > 0
                       && items.Select(i => i.CardId).ToList().Any(i => i == ii.CardId)
                       ).ToListAsync();
                    // Rows for this hotel with the same non-empty CardId are deleted and saved
                    // first. Re-writing a card therefore replaces its record instead of
                    // duplicating it.
                    if (cards != null && cards.Count() > 0)
                    {
                        db.RoomCards.RemoveRange(cards);
                        await db.SaveChangesAsync();
                    }

                    try
                    {
                        // A failure here is ignored so that the insert below still runs. For
                        // example, 3 new cards raise send by 3. The interpolated values are passed
                        // as SQL parameters.
                        await db.Database.ExecuteSqlInterpolatedAsync($"update RoomCardCurrentSummaries set send=send+{items.Count} where hotelid={DB22.Hotel.Id}");
                    }
                    catch
                    {

                    }


                    // New rows are added in a second SaveChanges, which runs after the delete has
                    // been saved.
                    await db.RoomCards.AddRangeAsync(items);
                    await db.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    LogHelper.Write("保存制卡信息失败，" + ex.Message);
                }
            }

            // Returns how many cards WriteAsync produced, whether or not saving succeeded.
            return items?.Count ?? 0;
        }

        /// <summary>
        /// Logs the card as JSON and then calls Erase, so if Erase throws the database is not
        /// touched. One batch then sets IsRecycle and the checkout time on the hotel's row for that
        /// CardId, and adds 1 to rec on the hotel's latest RoomCardSummaries row. All errors are
        /// logged and not rethrown.
        /// </summary>
        public void EraseAndSave(TRoomCard roomCard)
        {
            try
            {
                LogHelper.Write(JsonHelper.ToJsonString(roomCard));
                this.Erase(roomCard);
                using var db = new DB22();
                db.Database.ExecuteSqlInterpolated($"update RoomCards set IsRecycle=1,DTCheckout={DateTime.Now} where hotelid={DB22.Hotel.Id} and cardid={roomCard.CardId};update RoomCardSummaries set rec=rec+1 where hotelid={DB22.Hotel.Id} and DT = (select top 1 DT from RoomCardSummaries where hotelid={DB22.Hotel.Id} order by DT desc)");
            }
            catch (Exception ex)
            {
                LogHelper.Write($"删除制卡记录报错，{ex}");
            }
        }

    }
}
