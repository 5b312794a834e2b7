/*
 * Settings class for this demo card module; it defines no options.
 */
using System.ComponentModel;

namespace IXDENIA.CardRW.Demo3
{
    [Description("Demo3-房号读取取上次制卡房号-Dev建-2023.0.09")]
    public class Config
    {
        public Config()
        {
        }
    }
}
