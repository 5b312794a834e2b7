/*
 * Holds the settings this module reads at startup: work-area offset, home-page texts, the exit
 * password, service addresses and keys, and whether repeat card issuing is blocked. StartAsync
 * stores the instance in PmsConfig and passes it to PmsHelper.InitAsync and PageHome.
 */
using IXDENIA.Models;
using System.ComponentModel;

namespace EvleNex.Pms.Generic
{
    [Description("PMS 20230307")]
    public class Config  
    {
        [Description("工作区顶部偏移")]
        public int MarginTop { get; set; }
        [Description("ApiPara-享住呗Appkey")]
        public string XZBAppkey { get; set; }
        [Description("ApiPara-享住呗Appsecret")]
        public string XZBAppsecret { get; set; }
        [Description("首页技术支持全称")]
        public string CompanyName { get; set; } = "技术支持：示例科技有限公司（000-00000000）";
        [Description("酒店名称")]
        public string HotelName { get; set; } = "示例大酒店";
        [Description("退出密码(必须4位数字)")]
        public int ExitPassword { get; set; } = 1111;
        [Description("ApiPara-示例PMS服务地址")]
        public string Url { get; set; } = "http://pms.example";
        [Description("ApiPara-示例酒店ID")]
        public string HotelId { get; set; } = "27";
        [Description("ApiPara-示例秘钥")]
        public string Secret { get; set; } = "YOUR_SECRET";
        [Description("ApiPara-享住呗服务地址")]
        public string XZBUrl { get; set; } = "http://pms.example";

        /// <summary>
        /// When set to 是, the ID-card flow refuses a card if a stored room card already has the
        /// order's reference number and guest name; the default 否 skips that lookup.
        /// </summary>
        [Description("P-是否限制发卡")]
        public EYesOrNo limitSendCard { get; set; } = EYesOrNo.否;
    }
}
