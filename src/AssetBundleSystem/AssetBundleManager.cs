using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundleSystem
{
    /// <summary>
    /// LoadAssetObjAsync 的 Request（请求）。
    /// </summary>
    public class LoadAssetObjAsyncRequest : AsyncRequest
    {
        /// <summary>
        /// 返回的Object存储于此。
        /// </summary>
        public UnityEngine.Object obj;

        /// <summary>
        /// 加载过程中，文件缺失的文件名。
        /// </summary>
        public List<string> filesInPckFail;
    }

    /// <summary>
    /// 卸载资源包内Asset的Request（请求）。
    /// </summary>
    public class UnloadAssetObjAsyncRequest : AsyncRequest
    {
        
    }

    /// <summary>
    /// LoadAssetObj的同步Request（请求）。
    /// </summary>
    public class LoadAssetObjRequest
    {
        /// <summary>
        /// 返回的Object存储于此。
        /// </summary>
        public UnityEngine.Object    obj;

        /// <summary>
        /// 加载过程中，文件缺失的文件名。
        /// </summary>
        public List<string>     filesInPckFail;

        /// <summary>
        /// 待锁定的文件名。
        /// </summary>
        public List<string>     filesInPckLocked;
    }

    /// <summary>
    /// 资源释放请求
    /// </summary>
    public class UnloadAssetObjRequest
    {
        /// <summary>
        /// 待锁定的文件名。
        /// </summary>
        public List<string>     filesInPckLocked;
    }

    /// <summary>
    /// LoadSceneAssetBundleAsync 的 Request（请求）。
    /// </summary>
    public class LoadSceneAssetBundleAsyncRequest : AsyncRequest
    {

        /// <summary>
        /// 资源缺失列表（存储的是缺失资源包名）
        /// </summary>
        public List<string>     filesInPckFail;

    }

    /// <summary>
    /// 卸载场景资源包的Request（请求）。
    /// </summary>
    public class UnloadSceneAssetBundleAsyncRequest : AsyncRequest
    {

    }

    /// <summary>
    /// 异步（协程）请求
    /// </summary>
    public class AsyncRequest : CustomYieldInstruction
    {
        /// <summary>
        /// Set by the loader when the request finishes; until then a coroutine yielding this
        /// request stays suspended.
        /// </summary>
        public bool     isDone;//协程请求是否完成

        /// <summary>
        /// Unity polls this once per frame; returning true keeps the yielding coroutine waiting, so
        /// it resumes on the frame after isDone becomes true.
        /// </summary>
        public override bool keepWaiting
        {
            get
            {
                return !this.isDone;
            }
        }
    }

    /// <summary>
    /// LoadAssetBundle异步执行的Result（结果）。
    /// </summary>
    internal class LoadAssetBundleAsyncResult : AsyncResult
    {
        /// <summary>
        /// The loaded bundle's bookkeeping record for the caller.
        /// </summary>
        public AssetBundleInfo                   assetBundleInfo;

        public List<string>                        filesInPckFail;

    }

    /// <summary>
    /// 异步结果,最基础的结果类。
    /// </summary>
    internal class AsyncResult
    {
        // 摘要:
        //     The coroutine is finished when isDone is true.
        public bool isDone;
    }

    /// <summary>
    /// LoadAssetBundle的Result（结果）。
    /// </summary>
    internal class LoadAssetBundleResult
    {
        /// <summary>
        /// 返回的ASSETBUNDLEINFO存储于此。
        /// </summary>
        public AssetBundleInfo assetBundleInfo;

        /// <summary>
        /// 加载过程中，文件缺失的文件名。
        /// (可能是因为传入的文件名错误，也可能是因为依赖关系构建错误)
        /// </summary>
        public List<string> filesInPckFail;

        /// <summary>
        /// 已经锁定的资源包名称
        /// </summary>
        public List<string> filesInPckLocked;
    }

    /// <summary>
    /// Bookkeeping for one loaded bundle: its binary, per-object reference counts, a name lookup
    /// and the dependency links in both directions.
    /// </summary>
    internal class AssetBundleInfo
    {
        public string fileInPck;              //资源包名

        public AssetBundle assetBundle;       //资源包二进制

        /// <summary>
        /// One count per loaded Object from this bundle, so each asset's use is tracked separately.
        /// </summary>
        public Dictionary<UnityEngine.Object, int> objToReferenceCount;//为AssetBundle里面的每个每个Object都维护一份引用计数

        public Dictionary<string, UnityEngine.Object> assetNameToObj;   //资源名-对象映射

        /// <summary>
        /// Bundles this one needs loaded; the reverse of infosSupplyTo on those bundles.
        /// </summary>
        public HashSet<AssetBundleInfo> infosDependOn;                   //’我‘ 依赖的资源集合

        /// <summary>
        /// Bundles that list this one in their infosDependOn.
        /// </summary>
        public HashSet<AssetBundleInfo> infosSupplyTo;                   //我 被A B C   "依赖"； A B C 是供应的源头；

    }
}
