// Stand-in for the outside ConvertToPS library: turns a BluePrism expression into the
// PowerShell-style expression the designer's blocks hold.
namespace ConvertToPS
{
    public class ClassMain
    {
        public string ConvertBP(string bpExpression, string lhsInfoJson, IReadOnlyDictionary<string, string> variables, out string[] listUnknown)
            => throw new NotImplementedException();
    }
}
