/*
 * Generic PMS plugin for the kiosk. StartAsync reads this plugin's Config and hands it to
 * SsmHelper. The room-card methods store nothing and return fixed values, so card handling goes on
 * without PMS records.
 */
using IXDENIA.Helper;
using IXDENIA.Interface;
using IXDENIA.Sql;

namespace EvleNex.Pms.Generic
{
    /// <summary>
    /// 通用PMS插件，自助机按配置 EvleNex.Pms.Generic 创建
    /// </summary>
    public class Main : IPms
    {
        /// <summary>
        /// 手写输入程序（Windows 触摸键盘）
        /// </summary>
        public string FilenameHandInput => @"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe";

        public Task StartAsync()
        {
            // The config name is the namespace of the runtime type.
            return SsmHelper.StartAsync(AssemblyHelper.GetConfig<Config>(GetType().Namespace));
        }

        /// <summary>
        /// 通用PMS接口没有房卡接口，不保存
        /// </summary>
        public Task SaveRoomCardAsync(TRoomCard item)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// 通用PMS接口没有房卡流水号，为0
        /// </summary>
        public Task<int> GetRoomCardSnAsync(string roomNo)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// 通用PMS接口没有房卡流水号，不申请
        /// </summary>
        public Task<bool> SaveRoomCardSnAsync(TOrder order, int sn)
        {
            // Reports success without using order or sn.
            return Task.FromResult(true);
        }
    }
}
