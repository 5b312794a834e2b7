/*
 * Plug-in contract with an order check, plus an image check whose default returns true without
 * inspecting the bytes.
 */
using System.Threading.Tasks;
using IXDENIA.Sql;

namespace IXDENIA.Interface;

public interface IFaceLock : IBase
{
    Task<bool> CheckAsync(TOrder order);
    public Task<bool> DetectBitmapAsync(byte[] bitmapBytes, string No)
    {
        return Task.FromResult(true);
    }
}
