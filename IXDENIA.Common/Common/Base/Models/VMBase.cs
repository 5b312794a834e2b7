/*
 * Base for view models. Property setters call RaisePropertyChanged() without an argument, and the
 * compiler fills in the setter's property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXDENIA.Common.Base.Models
{
    /// <summary>
    /// 视图模型基类
    /// </summary>
    public class VMBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性已更改
        /// </summary>
        /// <param name="propertyName">属性名，不填为调用者</param>
        public void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Does nothing while no binding is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
