/*
 * Bindable state for the question overlay: message, countdown and one item per button, where each
 * item pairs the button's index with its title.
 */
using System.Collections.ObjectModel;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Common.Controls;

/// <summary>
/// 消息提问VM
/// </summary>
public class VMQuestion : VMBase
{
    /// <summary>
    /// SetItems replaces this collection as a whole rather than editing it, and the setter raises
    /// PropertyChanged for the new collection.
    /// </summary>
    private ObservableCollection<KeyValuePair<int, string>> _Items;

    public ObservableCollection<KeyValuePair<int, string>> Items
    {
        get { return _Items; }
        set
        {
            _Items = value;
            RaisePropertyChanged(nameof(Items));
        }
    }


    private string _Msg;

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

    /// <summary>
    /// 自定义按钮点击事件
    /// </summary>
    public VMCommand? Cmd { get; set; }


    public void SetItems(string[] btnTitles)
    {
        // Select's second argument is the position, so ["Yes","No"] becomes (0,"Yes"),(1,"No");
        // DTSelectorBtn then gives key 0 the cancel template.
        Items = new ObservableCollection<KeyValuePair<int, string>>(btnTitles.Select((ii, jj) => new KeyValuePair<int, string>(jj, ii)));
    }
}
