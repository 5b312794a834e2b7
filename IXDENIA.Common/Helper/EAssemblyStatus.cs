/*
 * Release stage of a plug-in. Its member name becomes a folder level in GetMain's DLL path.
 */
namespace IXDENIA.Helper
{
    /// <summary>
    /// 程序集状态
    /// </summary>
    public enum EAssemblyStatus
    {
        Development = 1,
        Test = 2,
        Publish = 3
    }
}
