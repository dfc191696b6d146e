namespace TakeProcessingScriptExecutor
{
    /// <summary>
    /// The kind of processing script loaded, by its file extension.
    /// </summary>
    public enum ScriptType
    {
        Invalid,
        CSharp,
        IronPython
    }
}
