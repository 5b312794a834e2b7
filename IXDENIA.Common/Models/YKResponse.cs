namespace IXDENIA.Models
{
    /// <summary>
    /// The parameterless constructor leaves Code true, while the data constructor defaults it to
    /// false.
    /// </summary>
    public class YKResponse
    {
        public bool Code { get; set; } = true;
        public string Data { get; set; } = "";
        public YKResponse()
        {

        }
        public YKResponse(string data,bool code=false)
        {
            Data = data;
            Code=code;
        }
    }
}
