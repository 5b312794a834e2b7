namespace IXDENIA.Sql
{
    /// <summary>
    /// 房间状态
    /// </summary>
    public enum ERoomStatus
    {
        净房 = 0, 脏房 = 1, 在住房 = 2
    }
}
