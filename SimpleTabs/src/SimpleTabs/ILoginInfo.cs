namespace SimpleTabs
{
    /// <summary>
    /// The login and connection settings DorraNoNews.Start reads and LoginWnd edits.
    /// </summary>
    public interface ILoginInfo
    {
        string UserName { get; set; }
        string Password { get; set; }
        string ServerHost { get; set; }
        string ServerPort { get; set; }
        bool DirectConnection { get; set; }
        string ProxyServerName { get; set; }
        string ProxyServerPort { get; set; }
        string ProxyUserName { get; set; }
        string ProxyPassword { get; set; }
    }
}
