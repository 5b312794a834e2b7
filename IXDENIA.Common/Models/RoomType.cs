using System.Text.Json.Serialization;
using IXDENIA.Common.Base.Models;

namespace IXDENIA.Models;

/// <summary>
/// Bindable room-type record with deposit, hourly pricing and capacity settings. Only RoomTypeName
/// and Pic call RaisePropertyChanged on set.
/// </summary>
public class RoomType : VMBase
{
    public string? RoomTypeId { get; set; }

    private string? _RoomTypeName;
    public string? RoomTypeName
    {
        get { return _RoomTypeName; }
        set { _RoomTypeName = value; RaisePropertyChanged();  }
    }
    public bool ForegiftPerDay { get; set; }
    public int ForegiftNight { get; set; }
    public int ForegiftHour { get; set; }
    public int HourPrice { get; set; }
    /// <summary>
    /// New instances assume two guests until set otherwise.
    /// </summary>
    public int MaxPersons { get; set; } = 2;
    public float Hours { get; set; }
    public int SmallHourPrice { get; set; }
    private byte[]? _Pic;
    /// <summary>
    /// The picture bytes are left out of JSON serialization.
    /// </summary>
    [JsonIgnore]
    public byte[]? Pic
    {
        get { return _Pic; }
        set { _Pic = value; RaisePropertyChanged();}
    }
}
