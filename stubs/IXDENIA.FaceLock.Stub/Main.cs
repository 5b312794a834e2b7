// 人脸核验替身：代替人脸核验设备的插件，核验总是通过。
using IXDENIA.Interface;
using IXDENIA.Sql;

namespace IXDENIA.FaceLock.Stub
{
    public class Main : IFaceLock
    {
        public Task<bool> CheckAsync(TOrder order)
        {
            return Task.FromResult(true);
        }
    }
}
