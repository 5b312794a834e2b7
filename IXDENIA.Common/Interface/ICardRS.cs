/*
 * Card device contract; the default NoCardAsync completes synchronously, returning true only when
 * GetCardStatus reports ECardStatus.卡空.
 */
using System.Threading.Tasks;

namespace IXDENIA.Interface;
public interface ICardRS : IBase
{
    ECardStatus GetCardStatus();
    void Close();
    Task<bool> SendToWriteAsync();
    Task<bool> SendToTakeAsync();
    void Rec();
    Task<bool> WaitForInsertAsync();

    public async Task<bool> NoCardAsync()
    {
        return GetCardStatus() == ECardStatus.卡空;
    }
}
