/*
 * Records one issued room card: its lock, room, guest, booking reference, stay period and recycle
 * state. Rows are keyed by hotel and card identifier. VMBase adds property-change support.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using IXDENIA.Common.Base.Models;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IXDENIA.Sql;
#region TRoomCard

[EntityTypeConfiguration(typeof(TRoomCardConfiguration))]
public class TRoomCard : VMBase
{
    public int HotelId { get; set; }
    [StringLength(64)]
    public string CardId { get; set; }
    /// <summary>
    /// No length limit is set, unlike RoomNo and CardId.
    /// </summary>
    public string LockNo { get; set; }
    public bool IsMain { get; set; }
    [StringLength(32)]
    public string RoomNo { get; set; }
    [StringLength(64)]
    public string GuestName { get; set; }
    [StringLength(64)]
    public string ReferenceNo { get; set; }
    public DateTime DTCheckin { get; set; }
    public DateTime DTCheckout { get; set; }
    public string GuestSN { get; set; }
    public string GuestIdx { get; set; }
    public string Remark { get; set; }
    /// <summary>
    /// Set when the card has been taken back; the row itself stays.
    /// </summary>
    public bool IsRecycle { get; set; }
    /// <summary>
    /// Not persisted, so its value is lost after a reload.
    /// </summary>
    [NotMapped]
    public int Flag { get; set; }
}
public class TRoomCardConfiguration : IEntityTypeConfiguration<TRoomCard>
{
    public void Configure(EntityTypeBuilder<TRoomCard> builder)
    {
        // A CardId is unique only within a hotel, so reissuing the same card there updates its row
        // rather than inserting a new one.
        builder.HasKey(ii => new
        {
            ii.HotelId,
            ii.CardId
        });
    }
}

#endregion
