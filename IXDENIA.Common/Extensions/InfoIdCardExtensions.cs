/*
 * Reads the digit at index 16 of an 18-character ID number: odd gives 男 and even gives 女. For
 * example, "…3X" ends in 3 then X, so it gives 男. A null card, a wrong length or a non-digit at
 * index 16 gives "？".
 */
using IXDENIA.Models;

namespace IXDENIA.Extensions
{
    public static class InfoIdCardExtensions
    {
        /// <summary>
        /// 性别，由18位身份证号的第17位判断
        /// </summary>
        public static string GetSex(this InfoIdCard ic)
        {
            var no = ic?.No;
            if (string.IsNullOrEmpty(no) || no.Length != 18)
                return "？";
            if ("13579".Contains(no[16]))
                return "男";
            if ("02468".Contains(no[16]))
                return "女";
            return "？";
        }
    }
}
