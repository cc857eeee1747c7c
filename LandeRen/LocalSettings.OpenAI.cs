namespace CyberLock
{
    // Written from its caller (NewProcessHandler.HandleSecondPass): the file name of the local OpenAI key tool,
    // whose launch is allowed. The product's value is scrubbed; a name that no other process ends with.
    internal static partial class LocalSettings
    {
        internal static string _OpenAIKeyPath = @"\openaikey.exe";
    }
}
