/*
 * Three enums of status, command and query-result codes. Explicit values keep each integer fixed
 * even if members are reordered.
 */
using Microsoft.EntityFrameworkCore;
using IXDENIA.Common.Base.Helper;
using IXDENIA.Sql;

namespace IXDENIA.Interface
{
    public enum ECardStatus
    {
        其他 = 0, 卡少 = 1, 卡空 = 2
    }
    public enum ECommand
    {
        查询 = 0, 循环收卡 = 1,
        复位 = 2,
        发卡到读写卡位置 = 3,
        发卡到取卡口 = 4,
        使能前端进卡 = 5,
        禁止前端进卡 = 6
    }
    public enum EQueryResult
    {
        无 = 0, 读写 = 1, 取卡口 = 2, 移动中 = 3
    }
}
