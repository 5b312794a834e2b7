/*
 * Bindable state for the loading overlay: its visibility, message and button command.
 */
using System.Windows;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Common.Controls;

public class VMLoading : VMBase
{
    /// <summary>
    /// 自定义按钮点击事件
    /// </summary>
    public VMCommand Cmd { get; set; }

    /// <summary>
    /// Starts Collapsed, which MBHelper.Loading checks to decide whether to mount the loading page.
    /// </summary>
    private Visibility _V = Visibility.Collapsed;

    /// <summary>
    /// 是否可见
    /// </summary>
    public Visibility V
    {
        get { return _V; }
        set
        {
            _V = value;
            RaisePropertyChanged(nameof(V));
        }
    }

    private string _Msg;

    /// <summary>
    /// 提示文字
    /// </summary>
    public string Msg
    {
        get { return _Msg; }
        set
        {
            _Msg = value;
            RaisePropertyChanged(nameof(Msg));
        }
    }
}
