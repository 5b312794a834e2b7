/*
 * Daily per-hotel counters for stay categories, one int column each, keyed so each hotel has one
 * row per DayNumber.
 */
#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
#nullable disable
namespace IXDENIA.Sql;

#region TReport

[EntityTypeConfiguration(typeof(TReportConfiguration))]
public class TReport
{
    public int HotelId { get; set; }
    public int DayNumber { get; set; }
    public int 散客 { get; set; }
    public int 凌晨房 { get; set; }
    public int 过夜房 { get; set; }
    public int 钟点房 { get; set; }
    public int 团队 { get; set; }
    public int 访客 { get; set; }
    public int 续住 { get; set; }
    public int 退房 { get; set; }
}
public class TReportConfiguration : IEntityTypeConfiguration<TReport>
{
    public void Configure(EntityTypeBuilder<TReport> builder)
    {
        // A second insert for the same hotel and DayNumber violates this key; update the existing
        // row instead.
        builder.HasKey(ii => new
        {
            ii.HotelId,
            ii.DayNumber
        });
    }
}
#endregion
