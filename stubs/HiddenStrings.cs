// Stand-ins for the two outside runtimes that hold the author's hidden strings: an obfuscator's
// string table (StMv4UGZSCgtCAh0qC) and a native resource loader (NativeInterop). Neither decodes
// anything: the strings stay hidden.
namespace StMv4UGZSCgtCAh0qC
{
    public class ZOtvsdnpfXIsPvYBpr
    {
        /// <summary>Returns the string-table index itself as text, so keys stay distinct and valid.</summary>
        public static string IkoAuucK1(int n)
        {
            return n.ToString();
        }
    }
}

namespace NativeInterop
{
    public class NativeBridge
    {
        /// <summary>The native resources can't be loaded here: always an empty string.</summary>
        public static string LoadResourceText(int n)
        {
            return "";
        }
    }
}
