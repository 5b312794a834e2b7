/*
 * Command and query-result values used by the demo card dispenser.
 */
namespace IXDENIA.CardRS.Demo2
{
    /// <summary>演示发卡器的执行命令</summary>
    internal enum ECommand
    {
        Empty, 取卡, 退卡完成, 发卡完成, 发卡失败, 退卡
    }

    /// <summary>演示发卡器的查询结果</summary>
    internal enum EQueryResult
    {
        Empty, Talk, Positive
    }
}
