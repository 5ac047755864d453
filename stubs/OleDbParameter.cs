// Stand-in for System.Data.OleDb.OleDbParameter (outside code that cannot run here): Mono's System.Data
// has that class only as a stub whose constructors and getters throw "OleDb is not implemented", so no
// caller could build a parameter. Declared in the global namespace, this type is found before the
// callers' `using System.Data.OleDb;` (C# looks in the enclosing namespaces before the using directives).
// It carries the name and value that DAL.AccessHelper copies into the provider's own parameters.
using System.Data.OleDb;

public sealed class OleDbParameter
{
    public OleDbParameter(string name, object value)
    {
        ParameterName = name;
        Value = value;
    }

    public OleDbParameter(string name, OleDbType dataType)
    {
        ParameterName = name;
    }

    public string ParameterName { get; set; }
    public object Value { get; set; }
}
