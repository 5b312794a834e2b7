/*
 * Two-valued choice in which the first member is 0 and the second is 1.
 */
namespace IXDENIA.Models
{
    public enum EYesOrNo
    {
        是 = 0, 否 = 1
    }
}
