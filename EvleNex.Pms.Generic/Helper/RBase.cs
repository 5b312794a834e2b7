using System.Collections.Generic;

namespace EvleNex.Pms.Generic.Helper
{
    /// <summary>
    /// 接口返回结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RBase<T>
    {
        /// <summary>
        /// 响应码
        /// </summary>
        public int Code { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Result => Code == 0;

        /// <summary>
        /// 响应消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 业务包
        /// </summary>
        public T Data { get; set; }
    }

    /// <summary>
    /// 房型
    /// </summary>
    public class RRoomType
    {
        /// <summary>
        /// 房型ID
        /// </summary>
        public string RoomTypeId { get; set; }

        /// <summary>
        /// 房型名称
        /// </summary>
        public string RoomTypeName { get; set; }
    }

    /// <summary>
    /// 房间
    /// </summary>
    public class RRoom
    {
        /// <summary>
        /// 房型ID
        /// </summary>
        public string RoomTypeId { get; set; }

        /// <summary>
        /// 房间代码
        /// </summary>
        public string RoomCode { get; set; }

        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo { get; set; }

        /// <summary>
        /// 房间描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 房间状态
        /// </summary>
        public int RoomStatus { get; set; }
    }

    /// <summary>
    /// 登记信息
    /// </summary>
    public class RCheckinInfo
    {
        /// <summary>
        /// 登记信息
        /// </summary>
        public RCheckinInfo()
        {
        }

        /// <summary>
        /// 登记身份证
        /// </summary>
        public class Idcard
        {
            /// <summary>
            /// 登记ID
            /// </summary>
            public string CheckinId { get; set; }

            /// <summary>
            /// 登记姓名
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 身份证号
            /// </summary>
            public string No { get; set; }

            /// <summary>
            /// 手机号
            /// </summary>
            public string Mobile { get; set; }

            /// <summary>
            /// 地址
            /// </summary>
            public string Address { get; set; }
        }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 房间号
        /// </summary>
        public string RoomNo { get; set; }

        /// <summary>
        /// 房型ID
        /// </summary>
        public string RoomTypeId { get; set; }

        /// <summary>
        /// 登记时间
        /// </summary>
        public string DTCheckin { get; set; }

        /// <summary>
        /// 离店时间 若无则不填
        /// </summary>
        public string DTCheckout { get; set; }

        /// <summary>
        /// 身份证
        /// </summary>
        public List<Idcard> IdCards { get; set; }
    }
}
