/*
 * Describes a loadable assembly by name and status, deriving its on-disk location and display
 * title from those two values. The type is parsed once from the name and cached.
 */
using System.Text.Json.Serialization;
using IXDENIA.Helper;
using IXDENIA.Sql;

namespace IXDENIA.Models;

public class YKAssembly
{
    EAssemblyType? _AssemblyType;
    [JsonIgnore]
    public EAssemblyType AssemblyType
    {
        get 
        {
            // Takes the second dot-separated part of AssemblyName, so "IXDENIA.Card.X" tries
            // "Card"; if parsing fails, the enum default is cached and returned from then on.
            if (!_AssemblyType.HasValue)
            {
                EAssemblyType v;
                Enum.TryParse(AssemblyName.Split('.')[1], out v);
                _AssemblyType = v;
            }
            return _AssemblyType.Value; 
        }
    }
    public int Id { get; set; }
    public string? AssemblyName { get; set; }
    public bool IsDownload { get; set; }

    public EAssemblyStatus AssemblyStatus { get; set; }

    public byte[]? Buffer { get; set; }
    public string Title
    {
        get
        {
            return AssemblyStatus.ToString() + " " + AssemblyName;
        }
    }
    public string Filename
    {
        get
        {
            // Gives PathAssembly\<status>\<name>\<name>.dll, so the status name selects the
            // folder.
            return Path.Combine(ConstHelper.PathAssembly, AssemblyStatus.ToString(), AssemblyName!, AssemblyName + ".dll");
        }
    }

    public YKAssembly()
    {

    }

    public YKAssembly(string assemblyName, EAssemblyStatus assemblyStatus)
    {
        AssemblyName = assemblyName;
        AssemblyStatus = assemblyStatus;
    }

    /// <summary>
    /// Keeps only the text after the last backslash as the name, and marks the assembly as
    /// Development.
    /// </summary>
    public YKAssembly(string filename)
    {
        AssemblyName = filename.Split('\\').Last()!;
        AssemblyStatus = EAssemblyStatus.Development;
    }

    public override string ToString()
    {
        return AssemblyName!;
    }
}
