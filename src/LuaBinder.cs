/*
 * Bind opens the global module with BeginModule(null) and registers the three wrappers that belong
 * there. It then nests one module per namespace (FenreVio, Downloader, GameToolAbout), closing
 * each with EndModule before the next opens, and a final EndModule closes the global one.
 */
using LuaInterface;

/// <summary>
/// Registers every generated *Wrap class with the Lua state, each in the module of its C# namespace.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		L.BeginModule(null);
		ECExpPackDependWrap.Register(L);
		IAsyncObjectWrap.Register(L);
		ListVisiter_FenreVio_EntityWrap.Register(L);
		L.BeginModule("FenreVio");
		FenreVio_AnimEventStaticManagerWrap.Register(L);
		FenreVio_C3DBinderWrap.Register(L);
		FenreVio_C3DCharacterWrap.Register(L);
		FenreVio_C3DCutsceneManagerWrap.Register(L);
		FenreVio_C3DDynamicObjectWrap.Register(L);
		FenreVio_C3DObjectManagerWrap.Register(L);
		FenreVio_C3DUIModelWrap.Register(L);
		FenreVio_C3DVehicleWrap.Register(L);
		FenreVio_CUI3DObjectManagerWrap.Register(L);
		FenreVio_EntityDisplayStaticManagerWrap.Register(L);
		FenreVio_EntityMountDBWrap.Register(L);
		FenreVio_EntityWrap.Register(L);
		FenreVio_EquipDisplayStaticManagerWrap.Register(L);
		FenreVio_GfxManagerWrap.Register(L);
		FenreVio_RenderComponentWrap.Register(L);
		FenreVio_RenderEffectSystemWrap.Register(L);
		L.EndModule();
		L.BeginModule("Downloader");
		Downloader_DownloadTaskInfoWrap.Register(L);
		L.EndModule();
		L.BeginModule("GameToolAbout");
		GameToolAbout_LoadingStatisticsReportWrap.Register(L);
		L.EndModule();
		// Closes the null module opened first, so the begin and end calls balance at four each.
		L.EndModule();
	}
}
