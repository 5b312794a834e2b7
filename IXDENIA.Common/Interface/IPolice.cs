using System.Threading.Tasks;
using IXDENIA.Models;
using IXDENIA.Sql;

namespace IXDENIA.Interface;

public interface IPolice:IBase
{
    /// <summary>
    /// 向治安系统登记
    /// </summary>
    /// <param name="order">订单</param>
    /// <param name="ic">身份证信息</param>
    /// <returns></returns>
    Task<string> CheckAsync(TOrder order, InfoIdCard ic);
}
