/*
 * Request carrying a target URL with a file name and bytes.
 */
namespace IXDENIA.Models
{
    public record RequestTransmitWithFile(string Url, string FileName, byte[] FileBuffer);
}
