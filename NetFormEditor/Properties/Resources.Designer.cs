namespace NetFormEditor.Properties
{
    /// <summary>
    /// The program's strings (Resources.resx, embedded as NetFormEditor.Properties.Resources).
    /// MainForm reads them by name through its own ResourceManager.
    /// </summary>
    internal static class Resources
    {
    }
}
