using System;

namespace SimpleTabs
{
    /// <summary>
    /// A page MainWnd holds in a tab: Start before it is shown, Shutdown before it is removed.
    /// </summary>
    public interface ITab
    {
        void Start(DorraNoNews news);
        void Shutdown();
        string TabName { get; }
        event EventHandler TabPageClose;
    }

    public delegate void ReadStoryEventHandler(string rid, string format);
}
