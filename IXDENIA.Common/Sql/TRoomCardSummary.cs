/*
 * Stores room card send and receive counts. Summary rows are kept per hotel and timestamp, and a
 * single running current row is kept per hotel.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IXDENIA.Sql;

/// <summary>
/// 发卡汇总
/// </summary>
[EntityTypeConfiguration(typeof(TRoomCardSummaryConfiguration))]
public class TRoomCardSummary
{
    public int HotelId { get; set; }
    public DateTime DT { get; set; }
    public int Send { get; set; }
    public int Rec { get; set; }
    [StringLength(32)]
    public string UserName { get; set; }
}
public class TRoomCardSummaryConfiguration : IEntityTypeConfiguration<TRoomCardSummary>
{
    public void Configure(EntityTypeBuilder<TRoomCardSummary> builder)
    {
        // Keyed on the exact DT value, so two summaries for one hotel need distinct timestamps.
        builder.HasKey(ii => new
        {
            ii.HotelId,
            ii.DT
        });
    }
}

/// <summary>
/// HotelId alone is the key and the database does not generate it, so each hotel has one row. DB22
/// seeds hotel -1 with zero counts.
/// </summary>
public class TRoomCardCurrentSummary
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int HotelId { get; set; }
    public DateTime DT { get; set; }
    public int Send { get; set; }
    public int Rec { get; set; }
    [StringLength(32)]
    public string UserName { get; set; }
}
