namespace DiskstraGitter
{
    /// <summary>
    /// What Dijkstra and DebugFrame report to the main window: debug lines, the result line and
    /// the closing of the debug window.
    /// </summary>
    public interface IClose
    {
        void insert2Debugframe(string text);
        void insert2labelErg(string text);
        void closeDebugWindows();
    }
}
