/*
 * Loads room types and rooms from a generic PMS over HTTP GET, and looks up in-house orders by ID
 * number or by room number. InitAsync must run first: it stores the Config that every request
 * needs to build its URL. It also fills _RoomTypes before the room list, so that room type names
 * can be resolved. All three public calls go through GetAsync, which adds the hotel ID and secret,
 * unwraps the RBase envelope and throws when the PMS reports failure. ToOrder then maps the
 * check-in record onto a TOrder.
 */
using System.Net.Http;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Models;
using IXDENIA.Sql;

namespace EvleNex.Pms.Generic.Helper
{
    /// <summary>
    /// 通用PMS接口：房型、房间、在住登记
    /// </summary>
    internal static class PmsHelper
    {
        /// <summary>
        /// One client is shared by every request, so connections are reused instead of opened per
        /// call.
        /// </summary>
        private static readonly HttpClient _Http = new();
        private static Config _Config;
        private static List<RRoomType> _RoomTypes = new();

        /// <summary>
        /// 房间列表，LockRoomNo 是门锁房号
        /// </summary>
        public static List<Room> Rooms { get; private set; } = new();

        /// <summary>
        /// 从PMS加载房型和房间
        /// </summary>
        public static async Task InitAsync(Config config)
        {
            _Config = config;
            // Room types must be loaded before the rooms, because RoomTypeName looks names up in
            // _RoomTypes. A room whose type ID has no match gets a null RoomTypeName.
            _RoomTypes = await GetAsync<List<RRoomType>>("roomtypes");
            var rooms = await GetAsync<List<RRoom>>("rooms");
            // Rooms is replaced with a new list rather than updated in place, so a holder of the
            // old list keeps seeing the old rooms. The PMS RoomCode becomes LockRoomNo.
            Rooms = rooms.Select(ii => new Room
            {
                RoomNo = ii.RoomNo,
                RoomTypeId = ii.RoomTypeId,
                RoomTypeName = RoomTypeName(ii.RoomTypeId),
                LockRoomNo = ii.RoomCode,
            }).ToList();
        }

        /// <summary>
        /// 按身份证号查询在住订单，TrueName 是这位客人，不是第一位登记的客人时为同住
        /// </summary>
        public static async Task<TOrder> GetStayedOrderByIdNoAsync(string idNo)
        {
            var info = await GetAsync<RCheckinInfo>("checkin", "idNo=" + Uri.EscapeDataString(idNo));
            if (info == null) return null;

            var order = ToOrder(info);
            // The ID numbers compare ignoring case, so an ID ending in x matches one stored with
            // X. The matching card's name replaces the first guest's name set by ToOrder, and any
            // index above 0 marks the guest as a roommate.
            var index = info.IdCards.FindIndex(ii => string.Equals(ii.No, idNo, StringComparison.OrdinalIgnoreCase));
            order.TrueName = info.IdCards[index].Name;
            order.IsMate = index > 0;
            return order;
        }

        /// <summary>
        /// 按房号查询在住订单
        /// </summary>
        public static async Task<TOrder> GetStayedOrderByRoomNoAsync(string roomNo)
        {
            var info = await GetAsync<RCheckinInfo>("checkin", "roomNo=" + Uri.EscapeDataString(roomNo));
            return info == null ? null : ToOrder(info);
        }

        private static string RoomTypeName(string roomTypeId) => _RoomTypes.FirstOrDefault(ii => ii.RoomTypeId == roomTypeId)?.RoomTypeName;

        private static TOrder ToOrder(RCheckinInfo info)
        {
            // An empty or unparsable time leaves the value at DateTime.MinValue instead of
            // throwing.
            DateTime.TryParse(info.DTCheckin, out var dtCheckin);
            DateTime.TryParse(info.DTCheckout, out var dtCheckout);
            return new TOrder
            {
                ReferenceNo = info.OrderId,
                RoomNo = info.RoomNo,
                RoomTypeId = info.RoomTypeId,
                RoomTypeName = RoomTypeName(info.RoomTypeId),
                DTCheckin = dtCheckin,
                DTCheckout = dtCheckout,
                TrueName = info.IdCards.FirstOrDefault()?.Name,
                InfoIdCards = info.IdCards.Select(ii => new InfoIdCard { No = ii.No, TrueName = ii.Name, Mobile = ii.Mobile, Address = ii.Address }).ToList(),
            };
        }

        /// <summary>
        /// GET {Url}/{path}，带酒店ID和秘钥；Code不为0时抛出PMS的消息
        /// </summary>
        private static async Task<T> GetAsync<T>(string path, string query = null)
        {
            // _Config must already be set by InitAsync. The caller's query is escaped by the
            // caller and added after hotelId and secret, giving for example
            // .../checkin?hotelId=..&secret=..&roomNo=101.
            var url = $"{_Config.Url.TrimEnd('/')}/{path}?hotelId={Uri.EscapeDataString(_Config.HotelId)}&secret={Uri.EscapeDataString(_Config.Secret)}";
            if (query != null) url += "&" + query;

            // GetStringAsync throws HttpRequestException on a non-success HTTP status, before any
            // body is parsed.
            var r = JsonHelper.To<RBase<T>>(await _Http.GetStringAsync(url));
            // A false Result writes both the PMS code and message to the log, but the exception
            // carries only the message.
            if (!r.Result)
            {
                LogHelper.Write($"PMS接口{path}失败：{r.Code} {r.Message}");
                throw new Exception($"PMS接口{path}失败：{r.Message}");
            }
            return r.Data;
        }
    }
}
