/*
 * Bindable state for the confirm overlay: icon text, message, remaining seconds and button title.
 * MBHelper fills these before it shows PageConfirm.
 */
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 消息确认VM
/// </summary>
public class VMConfirm : VMBase
{
    /// <summary>
    /// Each setter raises PropertyChanged on every assignment, even when the new value equals the
    /// old one.
    /// </summary>
    private string _IconText;

    /// <summary>
    /// 图标文字
    /// </summary>
    public string IconText
    {
        get { return _IconText; }

        set
        {
            _IconText = value;
            RaisePropertyChanged(nameof(IconText));
        }

    }

    string _Msg;

    /// <summary>
    /// 消息文字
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

    /// <summary>
    /// Remaining seconds; MBHelper.ConfirmAsync rewrites it once per second from timerOffset down
    /// to 0.
    /// </summary>
    int _TimerOffset;

    /// <summary>
    /// 倒计时
    /// </summary>
    public int TimerOffset
    {
        get { return _TimerOffset; }

        set
        {
            _TimerOffset = value;
            RaisePropertyChanged(nameof(TimerOffset));
        }

    }

    string _BtnTitle;

    /// <summary>
    /// 按钮标题
    /// </summary>
    public string BtnTitle
    {
        get { return _BtnTitle; }

        set
        {
            _BtnTitle = value;
            RaisePropertyChanged(nameof(BtnTitle));
        }

    }

    /// <summary>
    /// 自定义按钮点击事件
    /// </summary>
    public VMCommand Cmd { get; set; }

}
