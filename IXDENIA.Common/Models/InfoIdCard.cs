/*
 * Holds the data read from one issued identity card: number, name, address, validity period,
 * images and feature bytes. Two objects are equal when their No values match, and the hash code is
 * built from No to agree with that. The name is masked for display, and sex is read from the 17th
 * character of an 18-character No.
 */
#nullable disable
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using System.Text.Json.Serialization;
using IXDENIA.Extensions;

namespace IXDENIA.Models
{
    /// <summary>
    /// 发行身份证
    /// </summary>
    public class InfoIdCard
    {
        /// <summary>
        /// Identity number; equality, hashing and the sex marker all depend on it.
        /// </summary>
        public string No { get; set; }
        public string CardNo { get; set; }
        public string TrueName { get; set; }

        public string Address { get; set; }

        public string Nation { get; set; }
        public string Depart { get; set; }
        public DateTime ValidtermOfStart { get; set; }
        public DateTime ValidtermOfEnd { get; set; }
        public byte[] ImageId { get; set; }
        public byte[] ImagePhoto { get; set; }
        public byte[] FeatureId { get; set; }
        public byte[] FeaturePhoto { get; set; }

        /// <summary>
        /// Score, Mobile, PrivateTrueName and Sex are left out of JSON serialization.
        /// </summary>
        [JsonIgnore]
        public int Score { get; set; }
        public string Ext { get; set; }
        [JsonIgnore]
        public string Mobile { get; set; }
        /// <summary>
        /// Masks the second character: "张三丰" gives "张*丰", "张三" gives "张*" because the range from
        /// index 2 is empty, a one-character name is returned unchanged, and null gives "".
        /// </summary>
        [JsonIgnore]public string PrivateTrueName => TrueName?.Length > 1 ? TrueName[0] + "*" + TrueName[2..] : TrueName ?? "";
        /// <summary>
        /// Unlike PrivateTrueName, this masks a one-character name too ("张" gives "张*"), uses a
        /// placeholder for an empty name, and appends a sex suffix.
        /// </summary>
        public string GetPrivateTrueNameAndSex()
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(TrueName))
                sb.Append("无名氏");
            else if (TrueName.Length > 2) sb.Append(TrueName[0] + "*" + TrueName[2..]);
            else sb.Append(TrueName[0] + "*");
            if (!string.IsNullOrEmpty(No) && No.Length == 18)
            {
                // The 17th character of an 18-character number marks sex: odd digit means male,
                // even means female, and anything else gives the unknown marker.
                if ("13579".Contains(No[16]))
                    sb.Append("(男)");
                else if ("02468".Contains(No[16]))
                    sb.Append("(女)");
                else
                    sb.Append("(？)");
            }
            else
                sb.Append("(？)");
            return sb.ToString();
        }

        /// <summary>
        /// Computed by the GetSex extension.
        /// </summary>
        [JsonIgnore]
        public string Sex => this.GetSex();
        /// <summary>
        /// 重载Equals方法只用于比较No
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only No is compared, so cards with different names but the same number are equal,
            // and two cards with null No are also equal.
            if (!(obj is InfoIdCard card)) return false;
            return card.No == No;
        }

        public override int GetHashCode()
        {
            return No?.GetHashCode() ?? 0;
        }

    }
}
