/*
 * Stores one guest's stay within a hotel booking. It carries room, type, check-in and checkout
 * data, and the persisted columns sit alongside many NotMapped working fields. RoomNo and ReadyPay
 * raise change notifications through VMBase so bound views refresh. Fee, deposit and the card list
 * are held only in memory.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using IXDENIA.Common.Base.Models;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IXDENIA.Models;

namespace IXDENIA.Sql;

#region TOrder

[EntityTypeConfiguration(typeof(TOrderConfiguration))]
public class TOrder : VMBase
{
    public int HotelId { get; set; }
    [StringLength(64)]
    public string ReferenceNo { get; set; }
    [StringLength(128)]
    public string No { get; set; }
    public bool IsMate { get; set; }
    public ERoomStatus RoomStatus { get; set; }
    public ECheck CheckType { get; set; }
    [StringLength(32)]
    public string TeamName { get; set; }
    [StringLength(64)]
    public string TrueName { get; set; }
    /// <summary>
    /// Mobile is kept in memory only and is never written to the table.
    /// </summary>
    [StringLength(64)]
    [NotMapped]
    public string Mobile { get; set; }

    /// <summary>
    /// The backing field lets the setter raise a change notification after storing the value.
    /// </summary>
    private string _RoomNo;
    [StringLength(16)]
    public string RoomNo
    {
        get => _RoomNo;
        set
        {
            _RoomNo = value;
            RaisePropertyChanged(nameof(RoomNo));
        }
    }

    [StringLength(32)]
    public string RoomTypeId { get; set; }
    [StringLength(32)]
    public string RoomTypeName { get; set; }
    public DateTime DTCheckin { get; set; }
    public DateTime DTCheckout { get; set; }
    [NotMapped]
    public int RoomFee { get; set; }
    [NotMapped]
    public int Foregift { get; set; }
    public int BreakfastQuantity { get; set; }
    public int RoomCardQuantity { get; set; }
    public byte[] SignBuffer { get; set; }
    [NotMapped]
    public bool CanChangeRoom { get; set; }
    /// <summary>
    /// Not persisted; the setter notifies bindings each time it is assigned, even if the value is
    /// unchanged.
    /// </summary>
    private bool _ReadyPay;
    [NotMapped]
    public bool ReadyPay
    {
        get => _ReadyPay;
        set
        {
            _ReadyPay = value;
            RaisePropertyChanged(nameof(ReadyPay));
        }
    }
    /// <summary>
    /// Sum of two unmapped fields, for example RoomFee 200 plus Foregift 100 gives 300.
    /// </summary>
    public int Amount => RoomFee + Foregift;
    /// <summary>
    /// Counts calendar days and ignores the time of day. Check-in late one evening with checkout
    /// early the next morning gives 1, and checkout on the same day gives 0.
    /// </summary>
    [NotMapped]
    public int Nights => (DTCheckout.Date - DTCheckin.Date).Days;

    [NotMapped]
    public string LockFlag { get; set; }

    [NotMapped]
    public List<int> Prices { get; set; }

    [NotMapped]
    public float Hours { get; set; }

    [NotMapped]
    public List<InfoIdCard> InfoIdCards { get; set; } = new List<InfoIdCard>();

    [NotMapped]
    public List<Room> RoomNos { get; set; }

    [NotMapped]
    public string RateCode { get; set; }
    [NotMapped]
    public string PriceType { get; set; }
    [NotMapped]
    public string UserId { get; set; }
}
public class TOrderConfiguration : IEntityTypeConfiguration<TOrder>
{
    public void Configure(EntityTypeBuilder<TOrder> builder)
    {
        // The key includes CheckType, so the same guest number under the same reference can appear
        // once for each check type.
        builder.HasKey(ii => new
        {
            ii.HotelId,
            ii.ReferenceNo,
            ii.No,
            ii.CheckType
        });
    }
}

#endregion
