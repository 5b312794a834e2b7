/*
 * Links a machine, by ComputerId, to a hotel and user, with free-form Data.
 */
#nullable disable
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IXDENIA.Helper;

namespace IXDENIA.Sql;

#region TSsm

[EntityTypeConfiguration(typeof(TSsmConfiguration))]
public class TSsm
{
    /// <summary>
    /// An int key, so SQL Server generates it on insert by default.
    /// </summary>
    [Key]
    public int SsmId { get; set; }

    [StringLength(256)]
    public string ComputerId { get; set; }

    public int HotelId { get; set; }
    public string Data { get; set; }

    [StringLength(64)]
    public string UserId { get; set; }

    /// <summary>
    /// HotelId is the foreign key to THotel.
    /// </summary>
    [ForeignKey(nameof(HotelId))]
    public THotel THotel { get; set; }
}
public class TSsmConfiguration : IEntityTypeConfiguration<TSsm>
{
    public void Configure(EntityTypeBuilder<TSsm> builder)
    {
        // Unique, so each ComputerId (DB22 passes a local MAC address) can have only one row.
        builder.HasIndex(ii => ii.ComputerId)
            .IsUnique();
    }
}

#endregion
