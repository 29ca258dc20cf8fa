/// <summary>
/// Stand-in for the check of the executable's Windows (Authenticode) signature, which nothing on
/// this system can perform. It refuses every file, so the signature check never passes.
/// </summary>
internal sealed class ExecutableVerifier
{
    public bool Verify(string path)
    {
        return false;
    }
}
