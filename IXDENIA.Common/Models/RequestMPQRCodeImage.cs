/*
 * Request carrying a token, file bytes and a Guid key.
 */
namespace IXDENIA.Models
{
    public record RequestMPQRCodeImage(string Token, byte[] FileBuffer,Guid srIdKey);
}
