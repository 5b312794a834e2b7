using System.Text.Json.Serialization;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Models;

/// <summary>
/// Bindable room record holding numbers used for the lock and police systems, the room type and
/// flags. The properties with backing fields call the inherited RaisePropertyChanged on every set;
/// the auto-properties do not, so changing them after binding sends no notification.
/// </summary>
public class Room : VMBase
{
    public string? RoomNo { get; set; }
    public string? RoomTypeId { get; set; }

    /// <summary>
    /// RoomTypeName notifies on set, while RoomTypeId, an auto-property, does not.
    /// </summary>
    private string? _RoomTypeName;
    public string? RoomTypeName
    {
        get { return _RoomTypeName; }
        set { _RoomTypeName = value; RaisePropertyChanged();  }
    }

    public string? Feature { get; set; }
    public bool ExceptPersonal { get; set; }
    public bool ExceptNight { get; set; }
    public bool ExceptHour { get; set; }
    public float OrderFlag { get; set; }

    private string? _PoliceRoomNo;
    public string? PoliceRoomNo
    {
        get { return _PoliceRoomNo; }
        set { _PoliceRoomNo = value; RaisePropertyChanged();  }
    }

    private string? _LockRoomNo;
    public string? LockRoomNo
    {
        get { return _LockRoomNo; }
        set { _LockRoomNo = value; RaisePropertyChanged();  }
    }

    private string? _Lift;
    public string? Lift
    {
        get => _Lift;
        set { _Lift = value; RaisePropertyChanged(); }
    }

    /// <summary>
    /// Backs IsSelected; the property is excluded from System.Text.Json output, so selection stays
    /// local UI state.
    /// </summary>
    private bool _IsSelect;
    [JsonIgnore]
    public bool IsSelected
    {
        get { return _IsSelect; }
        set { _IsSelect = value; RaisePropertyChanged(); }
    }
}
