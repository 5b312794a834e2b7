/*
 * Supplies a default ExtAsync that completes immediately with an empty string.
 */
using System.Threading.Tasks;

namespace IXDENIA.Interface;
public interface IBase
{
    public Task<string> ExtAsync(params string[] args)
    {
        return Task.FromResult("");
    }
}
