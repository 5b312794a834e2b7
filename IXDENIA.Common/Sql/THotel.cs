/*
 * Stores one hotel's profile, including its mall and guide identifiers, PMS name and area code.
 * CorpId is indexed for lookups by that identifier.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

#nullable disable

namespace IXDENIA.Sql;

#region THotel

[EntityTypeConfiguration(typeof(THotelConfiguration))]
public class THotel
{
    /// <summary>
    /// The database does not generate Id, so the caller must supply it; DB22 uses -1 for its demo
    /// hotel.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int Id { get; set; }

    public string Name { get; set; }
    public DateTime DtOnline { get; set; }
    public bool OutPay { get; set; }
    [StringLength(32)] public string Address { get; set; }
    public string NickName { get; set; }
    /// <summary>
    /// 微商城唯一标识
    /// </summary>
    [StringLength(64)]
    public string CorpId { get; set; }
    [StringLength(64)]
    public string AuthorizerAppid { get; set; }
    /// <summary>
    /// 微导览码唯一标识
    /// </summary>
    [StringLength(128)]
    public string GuideOpenId { get; set; }
    /// <summary>
    /// PMS名称 AiJu/JuHe
    /// </summary>
    public string PmsName { get; set; }

    /// <summary>
    /// Stored as a plain int; no unit is shown.
    /// </summary>
    public int ConfirmCycle { get; set; }

    public int AreaCode { get; set; }
}
public class THotelConfiguration : IEntityTypeConfiguration<THotel>
{
    public void Configure(EntityTypeBuilder<THotel> builder)
    {
        // Non-unique index, so several hotels may share a CorpId value, including null.
        builder.HasIndex(ii => ii.CorpId);
    }
}

#endregion
