/*
 * Maps a hotel's booking reference to whether its room number may be changed and its checkout
 * time. Rows are keyed by hotel and reference together.
 */
#nullable disable

using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using IXDENIA.Common.Base.Helper;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using IXDENIA.Models;
using IXDENIA.Extensions;
namespace IXDENIA.Sql
{
    [EntityTypeConfiguration(typeof(TArrangeRefConfiguration))]
    public class TArrangeRef
    {
        public int HotelId { get; set; }
        [StringLength(64)]
        public string ReferenceNo { get; set; }
        public bool CanChangeRoomNo { get; set; }
        public DateTime DTCheckout { get; set; }
    }

    public class TArrangeRefConfiguration : IEntityTypeConfiguration<TArrangeRef>
    {
        public void Configure(EntityTypeBuilder<TArrangeRef> builder)
        {
            // Composite key: a reference number is unique only within one hotel, so one reference
            // may appear once for each HotelId.
            builder.HasKey(ii => new
            {
                ii.HotelId,
                ii.ReferenceNo
            });
        }
    }
}
