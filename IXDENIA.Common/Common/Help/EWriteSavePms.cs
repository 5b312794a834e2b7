namespace IXDENIA.Common.Help
{
    /// <summary>
    /// 写卡是否保存至Pms
    /// </summary>
    public enum EWriteSavePms
    {
        /// <summary>
        /// 0, the value of an unset field, means no upload.
        /// </summary>
        默认不上传 = 0, 上传 = 1
    }
}
