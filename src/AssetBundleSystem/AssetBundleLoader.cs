/*
 * Loads Unity asset bundles stored inside pack files, which may themselves sit inside an OBB
 * container, and hands out assets from them through blocking and coroutine-based calls that mirror
 * each other. Each bundle key maps to one AssetBundleInfo that caches loaded objects, counts
 * references per object, and links two ways to the infos it depends on and the infos that depend
 * on it. That graph decides when a bundle can be unloaded and when its info can be dropped. A set
 * of locked keys stops coroutines working on the same bundle at once. Init must run first, because
 * it parses the OBB index and loads the manifest that every dependency lookup uses.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;

namespace AssetBundleSystem
{
     public class AssetBundleLoader
        {
                /// <summary>
                /// Directory for the outer pack files; _GetPckPath combines it with a pack name
                /// when a bundle is not marked as inner.
                /// </summary>
                private string _pckDir;

                /// <summary>
                /// Directory used by _GetPckPath for packs marked as inner, when no OBB index is in
                /// use.
                /// </summary>
                private string _innerPckDir;

                /// <summary>
                /// Path of the OBB container; null or empty skips OBB parsing, so inner packs are
                /// then read from _innerPckDir.
                /// </summary>
                private string _obbFile;

                /// <summary>
                /// Host for every coroutine this loader starts. Unity stops those coroutines if
                /// this behaviour is destroyed or disabled, which leaves pending requests with
                /// isDone never set.
                /// </summary>
                private readonly MonoBehaviour _mb;

                /// <summary>
                /// Set by Init. While it is null, no dependencies are resolved and
                /// _FileInPckToRelativeFile returns its first candidate unchecked.
                /// </summary>
                private AssetBundleManifest _manifest;

                /// <summary>
                /// Cache of outer pack name to path, filled lazily by _GetPckPath.
                /// </summary>
                private Dictionary<string, string> _pckNameToPath = new Dictionary<string, string>();

                /// <summary>
                /// Cache of inner pack name to path, kept apart because the same name resolves
                /// under a different directory.
                /// </summary>
                private Dictionary<string, string> _innerPckNameToPath = new Dictionary<string, string>();

                /// <summary>
                /// One info per bundle key. The load paths add an entry only when they create a new
                /// info. The early-unload and removal methods delete it.
                /// </summary>
                private Dictionary<string, AssetBundleInfo> _fileInPckToInfo = new Dictionary<string, AssetBundleInfo>();

                /// <summary>
                /// Bundle keys that some operation is working on. Coroutines wait each frame while
                /// their key is present and then add it. The blocking paths refuse the key and
                /// report it instead.
                /// </summary>
                private HashSet<string> _filesInPckLocked = new HashSet<string>();

                /// <summary>
                /// Pack name to byte offset of that pack inside the OBB. It stays null when no OBB
                /// path is set, which means no OBB is in use. It is empty when the path is set but
                /// the file is missing, so every inner lookup fails.
                /// </summary>
                private Dictionary<string, int> _pckNameToOffsetInObb;

                /// <summary>
                /// Every asset and scene name seen since collection was enabled; null while
                /// collection is off.
                /// </summary>
                private HashSet<string> _assetNamesAll;

                /// <summary>
                /// Names first seen since the last TakeRecentAssetNames call; always null or
                /// non-null together with _assetNamesAll.
                /// </summary>
                private HashSet<string> _assetNamesRecent;

                public AssetBundleLoader(MonoBehaviour mb)
                {
                        _mb = mb;
                }

                public bool Init(string pckDir, string innerPckDir, string obbFile)
                {
                        // The three paths must be set before parsing, because ParseObbFile reads
                        // _obbFile and bundle reads resolve through these directories.
                        _pckDir = pckDir;
                        _innerPckDir = innerPckDir;
                        _obbFile = obbFile;

                        // Must precede the manifest load, since that load resolves the manifest
                        // bundle's location through the OBB offsets.
                        ParseObbFile();

                        // The manifest is loaded while _manifest is still null, so none of its
                        // dependencies are followed. In Early mode the manifest bundle is unloaded
                        // with Unload(false) right after the object is read, which keeps the
                        // manifest object alive. This call skips path normalisation and the
                        // file-exists check that the public loaders do.
                        _manifest = _LoadAssetObject(AssetBundleLoadUtility.manifestInPck, typeof(AssetBundleManifest).Name, typeof(AssetBundleManifest), AssetBundleUnloadMode.Early).obj as AssetBundleManifest;
                        // A failed load leaves _manifest null and Init returns false, but the
                        // loader stays usable without dependency handling.
                        if (_manifest == null)
                                return false;

                        return true;
                }

                /// <summary>异步加载资源</summary>
                public LoadAssetObjAsyncRequest LoadAssetObjectAsync<T>(string assetName, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early) where T : UnityEngine.Object
                {
                        // Generic shortcut that passes typeof(T) as the asset type.
                        return LoadAssetObjectAsync(assetName, typeof(T), unloadMode);
                }

                /// <summary>异步加载资源</summary>
                public LoadAssetObjAsyncRequest LoadAssetObjectAsync(string assetName, Type type, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early)
                {
                        // Names are normalised before mapping so that different spellings of one
                        // path reach the same bundle key and the same cache entry.
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        LoadAssetObjAsyncRequest req = new LoadAssetObjAsyncRequest();
                        // When the bundle file does not exist, the request comes back already done
                        // with obj null and no failure list, and no coroutine is started.
                        if (AFileWrapper.exp_af_IsFileExist(fileInPck))
                        {
                                // The caller polls req.isDone; the coroutine fills req.obj and
                                // req.filesInPckFail before it sets isDone.
                                _mb.StartCoroutine(_LoadAssetObjectCoroutine(fileInPck, assetName, type, unloadMode, req));
                        }
                        else
                        {
                                req.isDone = true;
                        }

                        return req;
                }

                /// <summary>异步卸载资源</summary>
                public UnloadAssetObjAsyncRequest UnloadAssetObjectAsync(string assetName, UnityEngine.Object obj)
                {
                        // No existence check here. The coroutine expects the bundle's info to
                        // exist and obj to have a live reference count.
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        UnloadAssetObjAsyncRequest req = new UnloadAssetObjAsyncRequest();
                        // Unloading waits for the bundle's lock, so it runs after any load of the
                        // same key that is still in progress.
                        _mb.StartCoroutine(_UnloadAssetObjectCoroutine(fileInPck, obj, req));

                        return req;
                }

                /// <summary>加载资源</summary>
                public LoadAssetObjRequest LoadAssetObject<T>(string assetName, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early) where T : UnityEngine.Object
                {
                        // Generic shortcut for the blocking load.
                        return LoadAssetObject(assetName, typeof(T), unloadMode);
                }

                /// <summary>加载资源</summary>
                public LoadAssetObjRequest LoadAssetObject(string assetName, Type type, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early)
                {
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        // A missing file yields an empty request: obj null and both failure lists
                        // null.
                        if (AFileWrapper.exp_af_IsFileExist(fileInPck))
                                return _LoadAssetObject(fileInPck, assetName, type, unloadMode);
                        
                        return new LoadAssetObjRequest();
                }

                /// <summary>卸载资源</summary>
                public UnloadAssetObjRequest UnloadAssetObject(string assetName, UnityEngine.Object obj)
                {
                        // Same key mapping as the load path, so a load and its unload must pass
                        // the same asset name.
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        // Blocking unload; if the key is locked, it changes nothing and reports
                        // the key in filesInPckLocked.
                        return _UnloadAssetObject(fileInPck, obj);
                }

                /// <summary>异步加载场景资源包</summary>
                public LoadSceneAssetBundleAsyncRequest LoadSceneAssetBundleAsync(string assetName, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early)
                {
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        // Scene bundles map to a key in the same way, but the coroutine resolves
                        // the manifest name with the scene form.
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        LoadSceneAssetBundleAsyncRequest req = new LoadSceneAssetBundleAsyncRequest();
                        // Loads only the bundle and its dependencies; no object is loaded and no
                        // reference is counted.
                        _mb.StartCoroutine(_LoadSceneAssetBundleCoroutine(fileInPck, unloadMode, req));

                        return req;
                }

                /// <summary>异步卸载场景资源包</summary>
                public UnloadSceneAssetBundleAsyncRequest UnloadSceneAssetBundleAsync(string assetName, AssetBundleUnloadMode unloadMode = AssetBundleUnloadMode.Early)
                {
                        assetName = AssetBundleLoadUtility.NormalizePath(assetName);
                        string fileInPck = _AssetNameToFileInPck(assetName);

                        UnloadSceneAssetBundleAsyncRequest req = new UnloadSceneAssetBundleAsyncRequest();
                        // The unload mode decides between an Unload(false) chain and a full
                        // Unload(true) removal; see _UnloadSceneAssetBundleCoroutine.
                        _mb.StartCoroutine(_UnloadSceneAssetBundleCoroutine(fileInPck, unloadMode, req));

                        return req;
                }

                #region 加载/卸载资源

                private IEnumerator _LoadAssetObjectCoroutine(string fileInPck, string assetName, Type type, AssetBundleUnloadMode unloadMode, LoadAssetObjAsyncRequest req)
                {
                        // Waits one frame at a time until no other operation holds this key, then
                        // claims it. Every exit below must remove the key again.
                        while (_filesInPckLocked.Contains(fileInPck))
                                yield return null;
                        _filesInPckLocked.Add(fileInPck);

                        // 检查资源包是否已加载
                        UnityEngine.Object obj = null;
                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);
                        // A bundle load is needed when there is no info yet, or when its bundle
                        // was already unloaded and the asset is not cached. Example in Early mode:
                        // the first request loads the bundle, reads the asset, caches it and
                        // unloads the bundle. A second request finds assetBundle null but a cache
                        // hit, so obj is set here and no load happens.
                        if (info == null || (info.assetBundle == null && (info.assetNameToObj == null || !info.assetNameToObj.TryGetValue(assetName, out obj))))
                        {
                                string relativeFile = _FileInPckToRelativeFile(fileInPck, false);
                                LoadAssetBundleAsyncResult r = new LoadAssetBundleAsyncResult();
                                // The existing info, possibly with a null bundle, is passed in so
                                // the reload reuses it and keeps its cache, counts and dictionary
                                // entry.
                                _mb.StartCoroutine(_LoadAssetBundleRecursiveCoroutine(fileInPck, relativeFile, true, unloadMode, info, r));
                                while (!r.isDone)
                                        yield return null;
                                info = r.assetBundleInfo;
                                // Failures from the bundle or any dependency are copied to the
                                // request even when the root bundle loads.
                                req.filesInPckFail = r.filesInPckFail;
                        }
                        // Null means the root bundle failed to load; the request finishes with obj
                        // null.
                        if (info == null)
                        {
                                req.isDone = true;
                                _filesInPckLocked.Remove(fileInPck);
                                yield break;
                        }

                        // 从资源包中加载资源
                        bool add = false;
                        // obj is still null when there was no cache hit, so the asset must come
                        // from the bundle that is now loaded.
                        if (obj == null)
                        {
                                if (info.assetBundle != null)
                                {
                                        AssetBundleRequest abReq = info.assetBundle.LoadAssetAsync(assetName, type);
                                        while (!abReq.isDone)
                                                yield return null;
                                        obj = abReq.asset;

                                        add = true;

                                        // In Early mode the bundle is released as soon as one
                                        // asset is read, keeping loaded objects. This does nothing
                                        // while other loaded bundles still depend on it.
                                        if (unloadMode == AssetBundleUnloadMode.Early)
                                                _CheckToUnloadAssetBundlesEarlyRecursive(info, false);
                                }
                        }
                        // Reached when the bundle holds no asset of that name and type; no
                        // reference is counted.
                        if (obj == null)
                        {
                                req.isDone = true;
                                _filesInPckLocked.Remove(fileInPck);
                                Debug.LogWarningFormat("Failed to load asset {0} of type {1} from asset bundle {2}", assetName, type.Name, fileInPck);
                                yield break;
                        }
                        // Only freshly read assets go into the cache; a cache hit is already
                        // there.
                        if (add)
                        {
                                if (info.assetNameToObj == null)
                                        info.assetNameToObj = new Dictionary<string, UnityEngine.Object>();
                                info.assetNameToObj[assetName] = obj;
                        }
                        // Each successful load adds one reference. An object loaded twice has a
                        // count of 2 and needs two unloads before the bundle can be removed.
                        if (info.objToReferenceCount == null)
                                info.objToReferenceCount = new Dictionary<UnityEngine.Object, int>();
                        if (info.objToReferenceCount.ContainsKey(obj))
                                info.objToReferenceCount[obj]++;
                        else
                                info.objToReferenceCount.Add(obj, 1);

                        req.obj = obj;
                        req.isDone = true;

                        _filesInPckLocked.Remove(fileInPck);
                }

                private IEnumerator _UnloadAssetObjectCoroutine(string fileInPck, UnityEngine.Object obj, UnloadAssetObjAsyncRequest req)
                {
                        // Unloads use the same per-key lock as loads, so a count is never changed
                        // while a load of that bundle is in progress.
                        while (_filesInPckLocked.Contains(fileInPck))
                                yield return null;
                        _filesInPckLocked.Add(fileInPck);

                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);

                        // Drops one reference. At zero the object leaves the count map, and an
                        // empty map is set to null, which the removal check reads as no live
                        // objects.
                        if (--info.objToReferenceCount[obj] == 0)
                        {
                                info.objToReferenceCount.Remove(obj);
                                if (info.objToReferenceCount.Count == 0)
                                        info.objToReferenceCount = null;
                        }

                        AsyncResult r = new AsyncResult();
                        // Removal runs only when the bundle has no live objects and no dependents;
                        // otherwise the coroutine finishes at once.
                        _mb.StartCoroutine(_CheckToRemoveAssetBundleInfosRecursiveCoroutine(info, r));
                        while (!r.isDone)
                                yield return null;

                        req.isDone = true;

                        // The lock is held until the whole dependency chain has been checked.
                        _filesInPckLocked.Remove(fileInPck);
                }

                /// <summary>
                /// Blocking counterpart of _LoadAssetObjectCoroutine. It does not take the lock
                /// itself; it only refuses keys that a coroutine holds.
                /// </summary>
                private LoadAssetObjRequest _LoadAssetObject(string fileInPck, string assetName, Type type, AssetBundleUnloadMode unloadMode)
                {
                        // 返回值
                        LoadAssetObjRequest req = new LoadAssetObjRequest();

                        // 检查包依赖是否正在被操作
                        if (_filesInPckLocked.Contains(fileInPck))
                        {
                                // The request is new, so the list is always created here; the key
                                // is reported so the caller can retry later.
                                if (req.filesInPckLocked == null)
                                        req.filesInPckLocked = new List<string>();
                                req.filesInPckLocked.Add(fileInPck);
                                Debug.LogWarningFormat("Failed to access locked asset bundle {0}", fileInPck);
                                return req;
                        }

                        // 检查资源包是否已加载
                        UnityEngine.Object obj = null;
                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);
                        // Same rule as the coroutine: load when there is no info, or when the
                        // bundle is unloaded and the asset is not cached.
                        if (info == null || (info.assetBundle == null && (info.assetNameToObj == null || !info.assetNameToObj.TryGetValue(assetName, out obj))))
                        {
                                // 拿到文件相对路径
                                string relativePath = _FileInPckToRelativeFile(fileInPck, false);

                                // 加载资源包和资源包依赖
                                LoadAssetBundleResult assetBundleResult = new LoadAssetBundleResult();
                                // Loads the bundle and its dependencies depth first in this frame;
                                // the existing info, if any, is reused.
                                _LoadAssetBundleRecursive(fileInPck, relativePath, true, unloadMode, info, assetBundleResult);
                                info = assetBundleResult.assetBundleInfo;
                                req.filesInPckFail = assetBundleResult.filesInPckFail;
                                // Dependencies skipped because a coroutine held them are reported
                                // here. The root still loads without them being bound.
                                req.filesInPckLocked = assetBundleResult.filesInPckLocked;
                        }
                        if (info == null)
                                return req;

                        // 从资源包中加载资源
                        bool add = false;
                        if (obj == null)
                        {
                                if (info.assetBundle != null)
                                {
                                        obj = info.assetBundle.LoadAsset(assetName, type);

                                        add = true;

                                        // Early mode releases the bundle with Unload(false) right
                                        // away, unless other loaded bundles still depend on it.
                                        if (unloadMode == AssetBundleUnloadMode.Early)
                                                _CheckToUnloadAssetBundlesEarlyRecursive(info, false);
                                }
                        }
                        // Nothing is counted on failure, so the caller must not call unload for
                        // this asset.
                        if (obj == null)
                        {
                                Debug.LogWarningFormat("Failed to load asset {0} of type {1} from asset bundle {2}", assetName, type.Name, fileInPck);
                                return req;
                        }
                        if (add)
                        {
                                if (info.assetNameToObj == null)
                                        info.assetNameToObj = new Dictionary<string, UnityEngine.Object>();
                                info.assetNameToObj[assetName] = obj;
                        }
                        if (info.objToReferenceCount == null)
                                info.objToReferenceCount = new Dictionary<UnityEngine.Object, int>();
                        // References are counted per object and not per name, so two names
                        // resolving to one object share a count.
                        if (info.objToReferenceCount.ContainsKey(obj))
                                info.objToReferenceCount[obj]++;
                        else
                                info.objToReferenceCount.Add(obj, 1);

                        req.obj = obj;

                        return req;
                }

                private UnloadAssetObjRequest _UnloadAssetObject(string fileInPck, UnityEngine.Object obj)
                {
                        // 返回值
                        UnloadAssetObjRequest req = new UnloadAssetObjRequest();

                        // 检查包依赖是否正在被操作
                        if (_filesInPckLocked.Contains(fileInPck))
                        {
                                if (req.filesInPckLocked == null)
                                        req.filesInPckLocked = new List<string>();
                                req.filesInPckLocked.Add(fileInPck);
                                Debug.LogWarningFormat("Failed to access locked asset bundle {0}", fileInPck);
                                return req;
                        }

                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);

                        // Same countdown as the coroutine: at zero the object is dropped, and an
                        // empty map becomes null.
                        if (--info.objToReferenceCount[obj] == 0)
                        {
                                info.objToReferenceCount.Remove(obj);
                                if (info.objToReferenceCount.Count == 0)
                                        info.objToReferenceCount = null;
                        }

                        // 资源包卸载，且无任何资源被加载，则移除资源包信息，资源包及其依赖包逐级 UnLoad 和移除
                        string fileInPckLocked = _CheckToRemoveAssetBundleInfosRecursive(info);
                        // A locked dependency stops the removal part way through; its key is
                        // returned to the caller, and the links not yet reached stay bound.
                        if (fileInPckLocked != null)
                        {
                                if (req.filesInPckLocked == null)
                                        req.filesInPckLocked = new List<string>();
                                req.filesInPckLocked.Add(fileInPckLocked);
                        }

                        return req;
                }

                /// <summary>
                /// Coroutine form of the recursive bundle load. The bundle's own file read starts
                /// first, so it runs in parallel while the dependencies are resolved over the
                /// following frames.
                /// </summary>
                private IEnumerator _LoadAssetBundleRecursiveCoroutine(string fileInPck, string relativeFile, bool isRoot, AssetBundleUnloadMode unloadMode, AssetBundleInfo infoIn, LoadAssetBundleAsyncResult result)
                {
                        // 检查文件是否存在，并返回文件系统路径和文件偏移
                        string file = string.Empty;
                        int fileOffset = 0;
                        // Resolves the container file and byte offset; failure is recorded and the
                        // coroutine finishes with no info.
                        if (!GetAssetBundleFileAndOffset(fileInPck, ref file, ref fileOffset))
                        {
                                if (result.filesInPckFail == null)
                                        result.filesInPckFail = new List<string>();
                                result.filesInPckFail.Add(fileInPck);
                                result.isDone = true;
                                yield break;
                        }

                        // The offset lets Unity read the bundle from the middle of a pack or the
                        // OBB file.
                        AssetBundleCreateRequest abCreateReq = AssetBundle.LoadFromFileAsync(file, 0, (ulong)fileOffset);

                        // A passed-in info is reused so its cached objects and counts survive a
                        // reload; otherwise a new info is created and registered at the end.
                        AssetBundleInfo info = infoIn ?? new AssetBundleInfo();
                        info.fileInPck = fileInPck;

                        // 找到资源包依赖并循环处理
                        if (_manifest != null)
                        {
                                // Only direct dependencies are read; each child coroutine resolves
                                // its own, which covers the whole graph.
                                string[] relativeFilesDependOn = _manifest.GetDirectDependencies(relativeFile);
                                // Both arrays are null when there are no dependencies; the loop
                                // then runs zero times and ends on its first pass.
                                string[] filesInPckDependOn = relativeFilesDependOn.Length == 0 ? null : new string[relativeFilesDependOn.Length];
                                LoadAssetBundleAsyncResult[] results = relativeFilesDependOn.Length == 0 ? null : new LoadAssetBundleAsyncResult[relativeFilesDependOn.Length];
                                // Polls every dependency slot once per frame. A slot is started
                                // once, its name is nulled, and its result is consumed once, then
                                // nulled. The loop ends on the first pass in which nothing is
                                // pending or locked.
                                while (true)
                                {
                                        bool isDone = true;

                                        for (int i = 0; i < relativeFilesDependOn.Length; i++)
                                        {
                                                // 加载依赖项
                                                if (relativeFilesDependOn[i] != null)
                                                {
                                                        if (filesInPckDependOn[i] == null)
                                                                filesInPckDependOn[i] = _RelativeFileToFileInPck(relativeFilesDependOn[i]);

                                                        // 检查包依赖是否正在被操作
                                                        if (_filesInPckLocked.Contains(filesInPckDependOn[i]))
                                                        {
                                                                // Another operation holds this dependency; the slot
                                                                // keeps its name and is retried next frame.
                                                                isDone = false;
                                                                continue;
                                                        }
                                                        // The dependency stays locked from here until its
                                                        // result is consumed, so no other operation unloads
                                                        // it halfway.
                                                        _filesInPckLocked.Add(filesInPckDependOn[i]);

                                                        AssetBundleInfo infoDependOn = _GetAssetBundleInfo(filesInPckDependOn[i]);
                                                        // A missing info or an unloaded bundle means the
                                                        // dependency must be loaded, with its existing info
                                                        // reused when there is one.
                                                        if (infoDependOn == null || infoDependOn.assetBundle == null)
                                                        {
                                                                results[i] = new LoadAssetBundleAsyncResult();
                                                                _mb.StartCoroutine(_LoadAssetBundleRecursiveCoroutine(filesInPckDependOn[i], relativeFilesDependOn[i], false, unloadMode, infoDependOn, results[i]));
                                                        }
                                                        else
                                                        {
                                                                // An already loaded dependency is linked at once and
                                                                // its lock is released in the same frame.
                                                                _BindInfos(info, infoDependOn);
                                                                _filesInPckLocked.Remove(filesInPckDependOn[i]);
                                                        }

                                                        // Clearing the name marks the slot as started, so
                                                        // later passes only poll its result.
                                                        relativeFilesDependOn[i] = null;
                                                }

                                                // 检查依赖项是否加载完毕
                                                if (results[i] != null)
                                                {
                                                        if (!results[i].isDone)
                                                        {
                                                                isDone = false;
                                                                continue;
                                                        }

                                                        AssetBundleInfo infoDependOn = results[i].assetBundleInfo;
                                                        // Failures of the whole subtree are gathered into
                                                        // this coroutine's result. The first list is taken
                                                        // over by reference, and later lists are appended to
                                                        // it.
                                                        if (results[i].filesInPckFail != null)
                                                        {
                                                                if (result.filesInPckFail == null)
                                                                        result.filesInPckFail = results[i].filesInPckFail;
                                                                else
                                                                        result.filesInPckFail.AddRange(results[i].filesInPckFail);
                                                        }
                                                        // A dependency that failed is simply not linked; the
                                                        // parent still loads.
                                                        if (infoDependOn != null)
                                                                _BindInfos(info, infoDependOn);

                                                        _filesInPckLocked.Remove(filesInPckDependOn[i]);

                                                        results[i] = null;
                                                }
                                        }

                                        if (isDone)
                                                break;
                                        // Waits a frame before polling again while any dependency
                                        // is locked or still loading.
                                        yield return null;
                                }
                        }

                        // 检查资源包是否加载完毕
                        while (!abCreateReq.isDone)
                                yield return null;
                        // A null bundle here means Unity could not read the file; the info is not
                        // registered and the result carries no info.
                        if (abCreateReq.assetBundle == null)
                        {
                                if (result.filesInPckFail == null)
                                        result.filesInPckFail = new List<string>();
                                result.filesInPckFail.Add(fileInPck);
                                result.isDone = true;
                                Debug.LogWarningFormat("Failed to load asset bundle {0}", fileInPck);
                                yield break;
                        }
                        // Records new asset and scene names when collection is on.
                        OnAssetBundleLoaded(abCreateReq.assetBundle);

                        // 绑定资源包
                        info.assetBundle = abCreateReq.assetBundle;

                        // 预加载所有资源
                        if (!isRoot && unloadMode == AssetBundleUnloadMode.Early && info.assetBundle != null)
                        {
                                AssetBundleRequest abReq = info.assetBundle.LoadAllAssetsAsync();
                                while (!abReq.isDone)
                                        yield return null;
                        }

                        // 记录该资源包信息
                        if (infoIn == null)
                                _fileInPckToInfo.Add(fileInPck, info);

                        result.assetBundleInfo = info;
                        result.isDone = true;
                }

                /// <summary>
                /// Blocking recursive load. Unlike the coroutine, it loads the bundle first and
                /// then each dependency depth first. One result object is shared down the
                /// recursion, so result.assetBundleInfo is overwritten by each child and set last
                /// for this bundle.
                /// </summary>
                private void _LoadAssetBundleRecursive(string fileInPck, string relativeFile, bool isRoot, AssetBundleUnloadMode unloadMode, AssetBundleInfo infoIn, LoadAssetBundleResult result)
                {
                        // 检查文件是否存在，并返回文件系统路径和文件偏移
                        string file = string.Empty;
                        int fileOffset = 0;
                        // Failure to locate the file is recorded, and the info is neither created
                        // nor registered.
                        if (!GetAssetBundleFileAndOffset(fileInPck, ref file, ref fileOffset))
                        {
                                if (result.filesInPckFail == null)
                                        result.filesInPckFail = new List<string>();
                                result.filesInPckFail.Add(fileInPck);
                                return;
                        }

                        // 首次加载资源包
                        AssetBundle ab = AssetBundle.LoadFromFile(file, 0, (ulong)fileOffset);
                        if (ab == null)
                        {
                                if (result.filesInPckFail == null)
                                        result.filesInPckFail = new List<string>();
                                result.filesInPckFail.Add(fileInPck);
                                Debug.LogWarningFormat("Failed to load asset bundle {0}", fileInPck);
                                return;
                        }
                        // Names are collected as soon as the bundle is open, before dependencies
                        // are handled.
                        OnAssetBundleLoaded(ab);

                        // Reuses an existing info so cached objects and counts are kept.
                        AssetBundleInfo info = infoIn ?? new AssetBundleInfo();
                        info.fileInPck = fileInPck;

                        // 绑定资源包
                        info.assetBundle = ab;

                        // 找到资源包依赖项
                        if (_manifest != null)
                        {
                                string[] relativePathsDependOn = _manifest.GetDirectDependencies(relativeFile);

                                // 循环加载依赖项
                                for (int i = 0; i < relativePathsDependOn.Length; i++)
                                {
                                        // Each dependency key is derived from its manifest name;
                                        // an empty key is only logged and then looked up as it is.
                                        string fileInPckDependOn = _RelativeFileToFileInPck(relativePathsDependOn[i]);

                                        // 检查包依赖是否正在被操作
                                        if (_filesInPckLocked.Contains(fileInPckDependOn))
                                        {
                                                if (result.filesInPckLocked == null)
                                                        result.filesInPckLocked = new List<string>();
                                                result.filesInPckLocked.Add(fileInPckDependOn);
                                                Debug.LogWarningFormat("Failed to access locked asset bundle {0}", fileInPckDependOn);
                                                continue;
                                        }

                                        AssetBundleInfo infoDependOn = _GetAssetBundleInfo(fileInPckDependOn);
                                        if (infoDependOn == null || infoDependOn.assetBundle == null)
                                        {
                                                // The child writes its info into the shared result,
                                                // which is read back on the next line.
                                                _LoadAssetBundleRecursive(fileInPckDependOn, relativePathsDependOn[i], false, unloadMode, infoDependOn, result);
                                                infoDependOn = result.assetBundleInfo;
                                        }
                                        // Linking makes the dependency report dependents, which
                                        // keeps it from being unloaded early or removed while this
                                        // bundle is loaded.
                                        if (infoDependOn != null)
                                                _BindInfos(info, infoDependOn);
                                }
                        }

                        // 预加载所有资源
                        if (!isRoot && unloadMode == AssetBundleUnloadMode.Early && info.assetBundle != null)
                                info.assetBundle.LoadAllAssets();

                        // 记录该资源包信息
                        if (infoIn == null)
                                _fileInPckToInfo.Add(fileInPck, info);

                        // Written last, so the caller sees this bundle's info and not that of the
                        // last child handled.
                        result.assetBundleInfo = info;
                }

                private IEnumerator _LoadSceneAssetBundleCoroutine(string fileInPck, AssetBundleUnloadMode unloadMode, LoadSceneAssetBundleAsyncRequest req)
                {
                        // Scene loads take the same per-key lock as asset loads.
                        while (_filesInPckLocked.Contains(fileInPck))
                                yield return null;
                        _filesInPckLocked.Add(fileInPck);

                        // 检查资源包是否已加载
                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);
                        // An existing info is taken as already loaded and is not reloaded, even if
                        // its bundle was unloaded.
                        if (info == null)
                        {
                                // Scene bundles are resolved with the scene form of the manifest
                                // name.
                                string relativeFile = _FileInPckToRelativeFile(fileInPck, true);
                                LoadAssetBundleAsyncResult r = new LoadAssetBundleAsyncResult();
                                _mb.StartCoroutine(_LoadAssetBundleRecursiveCoroutine(fileInPck, relativeFile, true, unloadMode, info, r));
                                while (!r.isDone)
                                        yield return null;
                                info = r.assetBundleInfo;
                                req.filesInPckFail = r.filesInPckFail;
                        }

                        // The request carries only the failure list; the scene itself is opened
                        // elsewhere from the loaded bundle.
                        req.isDone = true;

                        _filesInPckLocked.Remove(fileInPck);
                }

                private IEnumerator _UnloadSceneAssetBundleCoroutine(string fileInPck, AssetBundleUnloadMode unloadMode, UnloadSceneAssetBundleAsyncRequest req)
                {
                        while (_filesInPckLocked.Contains(fileInPck))
                                yield return null;
                        _filesInPckLocked.Add(fileInPck);

                        AssetBundleInfo info = _GetAssetBundleInfo(fileInPck);

                        // 资源包卸载，且无任何资源被加载，则移除资源包信息，资源包及其依赖包逐级 UnLoad 和移除
                        if (unloadMode == AssetBundleUnloadMode.Early)
                        {
                                _CheckToUnloadAssetBundlesEarlyRecursive(info, true);
                        }
                        else
                        {
                                AsyncResult r = new AsyncResult();
                                _mb.StartCoroutine(_CheckToRemoveAssetBundleInfosRecursiveCoroutine(info, r));
                                while (!r.isDone)
                                        yield return null;
                        }

                        req.isDone = true;

                        _filesInPckLocked.Remove(fileInPck);
                }

                /// <summary>
                /// Returns null for keys that were never loaded or were removed.
                /// </summary>
                private AssetBundleInfo _GetAssetBundleInfo(string fileInPck)
                {
                        AssetBundleInfo info;
                        if (_fileInPckToInfo.TryGetValue(fileInPck, out info))
                                return info;
                        return null;
                }

                /// <summary>
                /// Releases a bundle with Unload(false) once nothing depends on it, then repeats
                /// down its dependencies. Example: A depends on B, and A's asset has just been
                /// read. A has no dependents, so A is unloaded and unlinked from B. B now has no
                /// dependents, so B is unloaded too, and its info is removed because nothing is
                /// counted on it.
                /// </summary>
                private void _CheckToUnloadAssetBundlesEarlyRecursive(AssetBundleInfo info, bool checkToRemoveInfo)
                {
                        // 该资源包有绑定依赖于它的其他资源包，非任何加载场景，不予 UnLoad
                        if (info.infosSupplyTo != null)
                                return;

                        // 包“自 UnLoad”
                        info.assetBundle.Unload(false);
                        // The info stays registered with a null bundle, so cached objects can
                        // still be served and a later request reloads into the same info.
                        info.assetBundle = null;

                        // “第一次“加载资源包后直接卸载资源包时，且无任何资源被加载，则直接移除资源包信息
                        if (checkToRemoveInfo && info.objToReferenceCount == null)
                                _fileInPckToInfo.Remove(info.fileInPck);

                        // 当前资源包的依赖包依次 UnLoad，UnLoad 后，解除对应绑定关系
                        while (info.infosDependOn != null)
                        {
                                foreach (AssetBundleInfo infoDependOn in info.infosDependOn)
                                {
                                        // “当前资源包” 与 “依赖包信息”逐个解绑
                                        _UnbindInfos(info, infoDependOn);

                                        // 依赖包“检查是否需 UnLoad，递归调用”
                                        _CheckToUnloadAssetBundlesEarlyRecursive(infoDependOn, true);
                                        break;
                                }
                        }
                }

                /// <summary>
                /// Removes a bundle's info and destroys its loaded objects with Unload(true), but
                /// only when it has no live objects and no dependents. It then walks its
                /// dependencies one at a time, waiting for each one's lock.
                /// </summary>
                private IEnumerator _CheckToRemoveAssetBundleInfosRecursiveCoroutine(AssetBundleInfo info, AsyncResult result)
                {
                        // Either a live object or a dependent bundle keeps this info, and with it
                        // the whole chain below it.
                        if (info.objToReferenceCount != null || info.infosSupplyTo != null)
                        {
                                result.isDone = true;
                                yield break;
                        }

                        _fileInPckToInfo.Remove(info.fileInPck);
                        if (info.assetBundle != null)
                        {
                                // Unload(true) also destroys objects already loaded from the
                                // bundle, which is why this only runs once no references are
                                // counted.
                                info.assetBundle.Unload(true);
                                info.assetBundle = null;
                        }

                        // One dependency per pass because unlinking changes the set; the loop ends
                        // when the set becomes null.
                        while (info.infosDependOn != null)
                        {
                                foreach (AssetBundleInfo infoDependOn in info.infosDependOn)
                                {
                                        // 检查包依赖是否正在被操作
                                        while (_filesInPckLocked.Contains(infoDependOn.fileInPck))
                                                yield return null;
                                        _filesInPckLocked.Add(infoDependOn.fileInPck);

                                        // 当前卸载包与对应依赖包的绑定新清空
                                        _UnbindInfos(info, infoDependOn);

                                        // 依赖包的依赖包资源是否需要卸载，递归检测
                                        AsyncResult r = new AsyncResult();
                                        _mb.StartCoroutine(_CheckToRemoveAssetBundleInfosRecursiveCoroutine(infoDependOn, r));
                                        while (!r.isDone)
                                                yield return null;

                                        _filesInPckLocked.Remove(infoDependOn.fileInPck);

                                        break;
                                }
                        }

                        result.isDone = true;
                }

                /// <summary>
                /// Blocking form of the removal walk. It returns null when done or when the info is
                /// still in use, and returns the key of the first locked dependency it meets,
                /// stopping there.
                /// </summary>
                private string _CheckToRemoveAssetBundleInfosRecursive(AssetBundleInfo info)
                {
                        if (info.objToReferenceCount != null || info.infosSupplyTo != null)
                                return null;

                        _fileInPckToInfo.Remove(info.fileInPck);
                        if (info.assetBundle != null)
                        {
                                info.assetBundle.Unload(true);
                                info.assetBundle = null;
                        }

                        while (info.infosDependOn != null)
                        {
                                foreach (AssetBundleInfo infoDependOn in info.infosDependOn)
                                {
                                        // 检查包依赖是否正在被操作
                                        if (_filesInPckLocked.Contains(infoDependOn.fileInPck))
                                        {
                                                Debug.LogWarningFormat("Failed to access locked asset bundle {0}", infoDependOn.fileInPck);
                                                return infoDependOn.fileInPck;
                                        }

                                        // 当前卸载包与对应依赖包的绑定新清空
                                        _UnbindInfos(info, infoDependOn);

                                        // 依赖包的依赖包资源是否需要卸载，递归检测
                                        string fileInPckLocked = _CheckToRemoveAssetBundleInfosRecursive(infoDependOn);
                                        if (fileInPckLocked != null)
                                                return fileInPckLocked;

                                        break;
                                }
                        }

                        return null;
                }

                /// <summary>
                /// Links both ways; sets make repeated binds of the same pair harmless. Sets are
                /// created only when first needed, so null means no links.
                /// </summary>
                private void _BindInfos(AssetBundleInfo info, AssetBundleInfo infoDepenOn)
                {
                        if (info.infosDependOn == null)
                                info.infosDependOn = new HashSet<AssetBundleInfo>();
                        if (infoDepenOn.infosSupplyTo == null)
                                infoDepenOn.infosSupplyTo = new HashSet<AssetBundleInfo>();
                        info.infosDependOn.Add(infoDepenOn);
                        infoDepenOn.infosSupplyTo.Add(info);
                }

                /// <summary>
                /// Removes both directions and turns empty sets back into null, because the unload
                /// and removal checks test these fields for null, not for Count.
                /// </summary>
                private void _UnbindInfos(AssetBundleInfo info, AssetBundleInfo infoDependOn)
                {
                        info.infosDependOn.Remove(infoDependOn);
                        infoDependOn.infosSupplyTo.Remove(info);

                        if (info.infosDependOn.Count == 0)
                                info.infosDependOn = null;
                        if (infoDependOn.infosSupplyTo.Count == 0)
                                infoDependOn.infosSupplyTo = null;
                }

                /// <summary>
                /// Maps a bundle key to its manifest name. A non-scene key tries the non-scene form
                /// first and then the scene form, and a scene key tries only the scene form. A
                /// candidate is accepted when the manifest holds a valid hash for it, or when there
                /// is no manifest. Returns an empty string when neither form is known.
                /// </summary>
                private string _FileInPckToRelativeFile(string fileInPck, bool isScene)
                {
                        string relativeFile;

                        if (!isScene)
                        {
                                relativeFile = AssetBundleLoadUtility.FileInPckToRelativeFile(fileInPck, false);
                                if (_manifest == null || _manifest.GetAssetBundleHash(relativeFile).isValid)
                                        return relativeFile;
                        }

                        relativeFile = AssetBundleLoadUtility.FileInPckToRelativeFile(fileInPck, true);
                        if (_manifest == null || _manifest.GetAssetBundleHash(relativeFile).isValid)
                                return relativeFile;

                        Debug.LogWarningFormat("Failed to transfer file in PCK to relative file {0}", fileInPck);
                        return string.Empty;
                }

                /// <summary>
                /// Logs when the utility maps a manifest name to an empty key; the empty key is
                /// still returned.
                /// </summary>
                private string _RelativeFileToFileInPck(string relativePath)
                {
                        string fileInPck = AssetBundleLoadUtility.RelativeFileToFileInPck(relativePath);
                        if (fileInPck == string.Empty)
                                Debug.LogWarningFormat("Failed to transfer relative file to file in PCK {0}", relativePath);
                        return fileInPck;
                }

                /// <summary>
                /// Logs when an asset name maps to an empty key; callers then look up that empty
                /// key as they would any other.
                /// </summary>
                private string _AssetNameToFileInPck(string assetName)
                {
                        string fileInPck = AssetBundleLoadUtility.AssetNameToFileInPck(assetName);
                        if (fileInPck == string.Empty)
                                Debug.LogWarningFormat("Failed to transfer asset name to file in PCK {0}", assetName);
                        return fileInPck;
                }

                /// <summary>
                /// Builds the path of a pack as directory, slash, name and the .pck extension from
                /// the inner or outer directory, and caches it per pack name in the map for that
                /// side.
                /// </summary>
                private string _GetPckPath(string pckName, bool isInner)
                {
                        Dictionary<string, string> pckNameToPath = isInner ? _innerPckNameToPath : _pckNameToPath;
                        string pckDir = isInner ? _innerPckDir : _pckDir;
                        string path;
                        if (!pckNameToPath.TryGetValue(pckName, out path))
                        {
                                path = string.Format("{0}/{1}.pck", pckDir, pckName);
                                pckNameToPath.Add(pckName, path);
                        }
                        return path;
                }

                #endregion

                #region OBB

                /// <summary>
                /// Reads the OBB index. After 4 skipped bytes comes a 4-byte big-endian entry
                /// count, and each entry is a 1024-byte zero-terminated name, a 4-byte big-endian
                /// offset and 4 more skipped bytes, so 1032 bytes in all. Only entries whose names
                /// end in .pck are kept, keyed by file name without extension, and a later
                /// duplicate replaces an earlier one.
                /// </summary>
                private void ParseObbFile()
                {
                        if (string.IsNullOrEmpty(_obbFile))
                                return;

                        // Created before the existence check, so a set but missing OBB gives an
                        // empty map and every inner lookup fails instead of falling back to the
                        // inner directory.
                        _pckNameToOffsetInObb = new Dictionary<string, int>();

                        if (!File.Exists(_obbFile))
                                return;

                        using (FileStream fileStream = File.OpenRead(_obbFile))
                        {
                                byte[] buffer = new byte[1024];
                                byte[] tmp = new byte[4];

                                fileStream.Seek(4, SeekOrigin.Begin);

                                // total
                                fileStream.Read(tmp, 0, tmp.Length);
                                // NetworkToHostOrder after BitConverter reads the bytes as
                                // big-endian on any host.
                                int total = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(tmp, 0));

                                // dirs
                                for (int i = 0; i < total; i++)
                                {
                                        fileStream.Read(buffer, 0, buffer.Length);
                                        int j = 0;
                                        for (; j < buffer.Length; j++)
                                        {
                                                if (buffer[j] == 0x00)
                                                        break;
                                        }
                                        // A name that fills all 1024 bytes without a terminator is
                                        // skipped by seeking past its 8 trailing bytes, which
                                        // keeps the stream aligned to the next entry.
                                        if (j == buffer.Length)
                                        {
                                                fileStream.Seek(8, SeekOrigin.Current);
                                                continue;
                                        }
                                        string pckPath = AssetBundleLoadUtility.NormalizePath(Encoding.UTF8.GetString(buffer, 0, j));
                                        // Non-pack entries are skipped in the same way, past the
                                        // offset and the following 4 bytes.
                                        if (!AssetBundleLoadUtility.CustomEndsWith(pckPath, ".pck"))
                                        {
                                                fileStream.Seek(8, SeekOrigin.Current);
                                                continue;
                                        }
                                        // Only the bare name is kept, so packs with the same name
                                        // in different folders collide, and the last one wins.
                                        string pckName = Path.GetFileNameWithoutExtension(pckPath);
                                        fileStream.Read(tmp, 0, tmp.Length);
                                        int offset = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(tmp, 0));
                                        // Skips the 4 bytes after the offset so that the next read
                                        // starts at the next entry.
                                        fileStream.Seek(4, SeekOrigin.Current);
                                        _pckNameToOffsetInObb[pckName] = offset;
                                }
                        }
                }

                /// <summary>
                /// Finds which file holds a bundle and at what byte offset. The offset within its
                /// pack comes from AFileWrapper, and a negative value is treated as not found. A
                /// pack marked inner is read from the OBB when an index exists, and its offsets add
                /// up. Example: a pack at 4096 in the OBB and a bundle at 100 in the pack give
                /// 4196. Otherwise the pack's own path and the pack offset are used.
                /// </summary>
                private bool GetAssetBundleFileAndOffset(string fileInPck, ref string file, ref int offset)
                {
                        int isInner;
                        int fileOffset = AFileWrapper.exp_af_GetFileOffset(fileInPck, null, 0, out isInner);
                        if (fileOffset < 0)
                        {
                                Debug.LogWarningFormat("Failed to get file offset {0}", fileInPck);
                                return false;
                        }

                        string pckName = AssetBundleLoadUtility.GetPckName(fileInPck);
                        // Inner packs go through the OBB only when an OBB path was set; with no
                        // OBB path they are read from the inner pack directory.
                        if (isInner == 1 && _pckNameToOffsetInObb != null)
                        {
                                int obbOffset;
                                // A pack missing from the index fails the lookup instead of
                                // falling back to the inner directory.
                                if (!_pckNameToOffsetInObb.TryGetValue(pckName, out obbOffset))
                                {
                                        Debug.LogWarningFormat("Failed to get OBB file entry for PCK {0}", pckName);
                                        return false;
                                }

                                file = _obbFile;
                                offset = obbOffset + fileOffset;
                        }
                        else
                        {
                                file = _GetPckPath(pckName, isInner == 1);
                                offset = fileOffset;
                        }

                        return true;
                }

                #endregion

                #region 场景和资源收集

                /// <summary>打开新增资源和场景收集开关</summary>
                public void EnableAssetsCollection()
                {
                        // Creates both sets only if either is missing, so calling it again keeps
                        // the names already seen.
                        if (_assetNamesAll == null || _assetNamesRecent == null)
                        {
                                _assetNamesAll = new HashSet<string>();
                                _assetNamesRecent = new HashSet<string>();
                        }
                }

                /// <summary>关闭新增资源和场景的开关</summary>
                public void DisableAssetsCollection()
                {
                        // Drops all history, so after re-enabling, names seen before count as new
                        // again.
                        _assetNamesAll = null;
                        _assetNamesRecent = null;
                }

                /// <summary>取出最近一段 loading 过程中加载完成的全部资源和场景名 list</summary>
                public string[] TakeRecentAssetNames()
                {
                        // Returns null while collection is off, and an empty array when nothing
                        // new has been loaded since the last call.
                        if (_assetNamesRecent == null)
                                return null;

                        string[] arr = new string[_assetNamesRecent.Count];
                        _assetNamesRecent.CopyTo(arr);
                        // Only the recent set is cleared, so a name taken once never comes back,
                        // even if its bundle is reloaded later.
                        _assetNamesRecent.Clear();
                        return arr;
                }

                private void OnAssetBundleLoaded(AssetBundle ab)
                {
                        // Does nothing unless collection is on.
                        if (_assetNamesAll == null || _assetNamesRecent == null)
                                return;

                        var names = ab.GetAllAssetNames();
                        foreach (var name in names)
                        {
                                // A name enters the recent set only the first time any bundle
                                // reports it; asset names and scene paths share the same sets.
                                if (_assetNamesAll.Contains(name))
                                        continue;
                                _assetNamesAll.Add(name);
                                _assetNamesRecent.Add(name);
                        }

                        var scenes = ab.GetAllScenePaths();
                        foreach (var name in scenes)
                        {
                                if (_assetNamesAll.Contains(name))
                                        continue;
                                _assetNamesAll.Add(name);
                                _assetNamesRecent.Add(name);
                        }
                }

                #endregion
        }
}
