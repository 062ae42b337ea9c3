/// <summary>
/// A feature's need of an expansion pack (for a map: type Map, value the map id), with how to
/// ask for it (prompt, on login, quietly) and the state last worked out for Lua.
/// </summary>
public class ECExpPackDepend
{
    public enum Type
    {
        Map,
        Function,
    }

    public enum State
    {
        Missing,
        NotDownloaded,
        Downloading,
        Downloaded,
        Installed,
    }

    public string pack_id;
    public Type type;
    public string value;
    public string prompt;
    public bool on_login;
    public bool be_quiet;
    /// <summary>
    /// Not set by the constructor, so it starts false.
    /// </summary>
    public bool is_prompt;
    public Identity<State> state = new Identity<State>();

    /// <summary>
    /// The parameters come in a different order than the fields: on_login before prompt.
    /// </summary>
    public ECExpPackDepend(string pack_id, Type type, string value, bool on_login, string prompt, bool be_quiet)
    {
        this.pack_id = pack_id;
        this.type = type;
        this.value = value;
        this.on_login = on_login;
        this.prompt = prompt;
        this.be_quiet = be_quiet;
    }

    /// <summary>
    /// Null for Function dependencies, so only map dependencies yield an id.
    /// </summary>
    public string DependMapID
    {
        get { return type == Type.Map ? value : null; }
    }

    /// <summary>
    /// Asks ExpansionPackManager on every call; nothing is cached here.
    /// </summary>
    public bool IsInstalled()
    {
        return ExpansionPackManager.instance.GetPackStateType(pack_id) == ExpansionPackStateType.Installed;
    }

    /// <summary>
    /// Downloaded counts too, so this is true for packs fetched but not yet installed.
    /// </summary>
    public bool IsInstalledOrDownloaded()
    {
        ExpansionPackStateType packState = ExpansionPackManager.instance.GetPackStateType(pack_id);
        return packState == ExpansionPackStateType.Installed || packState == ExpansionPackStateType.Downloaded;
    }

    /// <summary>
    /// Installed, Downloaded and Missing map straight across; for any other pack state the download
    /// task decides: Downloading or Waiting gives Downloading, every other task status
    /// NotDownloaded.
    /// </summary>
    public State CalcDependencyState()
    {
        switch (ExpansionPackManager.instance.GetPackStateType(pack_id))
        {
            case ExpansionPackStateType.Installed:
                return State.Installed;
            case ExpansionPackStateType.Downloaded:
                return State.Downloaded;
            case ExpansionPackStateType.Missing:
                return State.Missing;
        }
        Downloader.DownloadTaskInfo info;
        // GetDownloadingInfo fills info through out; its status alone decides the result.
        ExpansionPackManager.instance.GetDownloadingInfo(pack_id, out info);
        return info.status == Downloader.DownloadTaskStatus.Downloading || info.status == Downloader.DownloadTaskStatus.Waiting
            ? State.Downloading : State.NotDownloaded;
    }
}
