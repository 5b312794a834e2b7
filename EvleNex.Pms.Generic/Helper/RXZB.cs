namespace EvleNex.Pms.Generic.Helper
{
    /// <summary>
    /// 信之宝BASE基类
    /// </summary>
    public class QXZBBase
    {
        /// <summary>
        /// 本次请求签名
        /// </summary>
        public string sign { get; set; }

        /// <summary>
        /// 时间戳
        /// </summary>
        public long timestamp { get; set; }
    }

    /// <summary>
    /// 信之宝返回结果
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class RXZBBase<T>
    {
        /// <summary>
        /// 响应码
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool Result => code == 0;

        /// <summary>
        /// 响应消息
        /// </summary>
        public string msg { get; set; }

        /// <summary>
        /// 业务包
        /// </summary>
        public T data { get; set; }
    }

    /// <summary>
    /// token请求
    /// </summary>
    public class QXZBToken : QXZBBase
    {
        /// <summary>
        /// 公钥(客户号)
        /// </summary>
        public string app_key { get; set; }
    }

    /// <summary>
    /// token响应
    /// </summary>
    public class RToken
    {
        /// <summary>
        /// token
        /// </summary>
        public string Token { get; set; }
    }

    /// <summary>
    /// 图片请求
    /// </summary>
    public class QXZBImg : QXZBBase
    {
        /// <summary>
        /// token 设备或系统的唯一标识
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// 公民身份号
        /// </summary>
        public string id_number { get; set; }
    }
}
