/*
 * Holds fixed directory paths, configuration file paths and a service URL. On first use of its
 * static properties it creates the working directories and builds a credential object from an
 * encrypted constant. The static constructor runs before CurrentDirectory or YKSecret is first
 * read. Reading only a const field does not run it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using IXDENIA.Common.Base.Helper;

namespace IXDENIA.Helper
{
    /// <summary>
    /// 常数帮助
    /// </summary>
    public static class ConstHelper
    {
        /// <summary>
        /// 当前目录
        /// </summary>
        public static string CurrentDirectory { get; }
        /// <summary>
        /// 多版地址
        /// </summary>
        public const string YKUrl = "https://dc.hotelkiosk.example";
        /// <summary>
        /// 程序集存放位置
        /// </summary>
        public const string PathAssembly = @"c:\EvleNex";
        /// <summary>
        /// 正式程序集存放位置
        /// </summary>
        public const string PathPublish = @"c:\EvleNex\Publish";
        /// <summary>
        /// 测试程序集存放位置
        /// </summary>
        public const string PathTest = @"c:\EvleNex\Test";
        /// <summary>
        /// 开发程序集存放位置
        /// </summary>
        public const string PathDevelopment = @"c:\EvleNex\Development";
        /// <summary>
        /// 新的包所在目录
        /// </summary>
        public const string PathApp = @"c:\EvleNex\App";

        /// <summary>
        /// 基础配置文件目录
        /// </summary>
        public const string PathBase = @"c:\EvleNexConfig";
        /// <summary>
        /// 酒店房型图片
        /// </summary>
        public const string PathRoomTypeImage = @"c:\EvleNexConfig\RoomTypeImage";
        /// <summary>
        /// 配置文件
        /// </summary>
        public const string PathConfig = @"c:\EvleNexConfig\Config";

        /// <summary>
        /// 程序集配置文件
        /// </summary>
        public const string FilenameAssemblyConfigs = @"c:\EvleNexConfig\Config\Assembly.configs";
        /// <summary>
        /// 样式色彩配置文件
        /// </summary>
        public const string FileColorStyleConfigs = @"c:\EvleNexConfig\Config\ColorStyle.configs";

        /// <summary>
        /// Set once by the static constructor from decrypted JSON and read-only afterwards.
        /// </summary>
        public static YKSecret YKSecret { get; }
        static ConstHelper()
        {
            CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Reflection selects every public field whose name starts with Path, and
            // GetRawConstantValue reads each literal. All eight such fields here begin with a
            // lowercase c, so every one of them is created. The Filename constants are skipped
            // because their names do not start with Path.
            foreach (var fi in typeof(ConstHelper).GetFields().Where(ii => ii.Name.StartsWith("Path")))
            {
                var path = fi.GetRawConstantValue();
                // CreateDirectory also creates missing parent folders and does nothing when the
                // folder already exists.
                if (path.ToString().StartsWith('c'))
                    Directory.CreateDirectory(path.ToString()); 
            }

            // Decrypts the embedded text with YKDesHelper.YKDecrypt and parses it as JSON. If this
            // throws, the type initializer fails and ConstHelper stays unusable for the rest of
            // the process.
            YKSecret = JsonHelper.To<YKSecret>(YKDesHelper.YKDecrypt("7mDogU3Lejjn+xPHDasHpJ6120k3MqDlA1h48zxCL3UzRyeGH9D9LUjCC/sxhOs1Z0GGnx56C/FKw3pmGEinfbksl0DqMhyUsIpx1AkZzVkrdUsFD1L2ELI0sgiK4PRuryPDxvAldAiJBNApxG+uSTfrNoKhV/heUyrJunbqSjKUopLM+0dflhGvxp6v/pWSscQQR53MTo8=")); ;
            
        }

    }
}
