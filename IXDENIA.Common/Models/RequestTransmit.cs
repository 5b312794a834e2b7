/*
 * Request carrying a target URL, body content and its content type.
 */
namespace IXDENIA.Models
{
    public record RequestTransmit(string Url, string Content, string ContentType);
}
