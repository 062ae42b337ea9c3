/*
 * Lets Lua request pooled game objects by path and receive each one through a registered Lua
 * callback. A named waiter is registered with a Lua function. CreateGameObject serves from the
 * pool synchronously when it can; otherwise it starts an async load and records the caller's key
 * against that loader. When the queue reports success or failure, each waiting key gets its own
 * instance and callback, then the loader is recycled. Cancel drops pending waits, and Release
 * disposes the callbacks and forgets the waiters.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;


namespace FenreVio
{
	public abstract class AsyncResourcesWaiter<Key,T> : IAsyncObject where T : Object
	{
		public LuaFunction m_luaFunc = null;
		/// <summary>
		/// Keys are kept in a set, so the same key on one loader is notified only once.
		/// </summary>
		protected Dictionary<AsyncLoadInfo,HashSet<Key> > loaderToKeys = new Dictionary<AsyncLoadInfo, HashSet<Key>>();

		protected abstract T InstantiateImp(AsyncLoadInfo loadinfo);
		public void WaitResources(AsyncLoadInfo loadinfo,Key key)
		{
			HashSet<Key> keys = null;
			// Only the first key for a loader registers with the queue; later keys just join the
			// set.
			if(!loaderToKeys.TryGetValue(loadinfo,out keys))
			{
				keys = new HashSet<Key>();
				loaderToKeys.Add(loadinfo,keys);
				WaitforResource(Singleton<AsyncObjectQueue>.instance,loadinfo);
			}
			keys.Add(key);
		}
		protected override void updateForItem(AsyncLoadInfo loadInfo)   
		{
			// The notification must run before the loader is recycled, because InstantiateImp
			// reads the loader's asset.
			OnLoaded(loadInfo,true); 

			ResourcesManager.Instance.RecycleLoader(loadInfo);
		}
		
		protected override void updateForBadResource(AsyncLoadInfo loadInfo)
		{
			OnLoaded(loadInfo,false);
			ResourcesManager.Instance.RecycleLoader(loadInfo);
		}
		protected void OnLoaded(AsyncLoadInfo loadinfo,bool success)
		{
			HashSet<Key> keys = null;
			// A loader no longer tracked, for example after Cancel, produces no callback.
			if(!loaderToKeys.TryGetValue(loadinfo,out keys))
			{
				return;
			}
			foreach(Key key in keys)
			{
				// Each key gets its own instance, e.g. keys {3, 7} on one loader produce two
				// instances and two calls.
				NoticeLuaReady(InstantiateImp(loadinfo),success,key);
			}
			loaderToKeys.Remove(loadinfo);
		}

		public void NoticeLuaReady(T go,bool success,Key key)
		{   
			// Without a Lua function, notifications are dropped.
			if(m_luaFunc != null)
			{
				m_luaFunc.Call<T,bool,Key>(go,success,key);
			}
		}

		public void Cancel()
		{
			loaderToKeys.Clear();
			CancelAllWaitResources();
		}
		public void Release()
		{  
			if (m_luaFunc != null)
			{
				m_luaFunc.Dispose();
				m_luaFunc = null;
			}
		}
	}
	public class AsyncGameObjectWaiter : AsyncResourcesWaiter<int,GameObject>
	{
		protected override GameObject InstantiateImp(AsyncLoadInfo loadinfo)
		{
			return GameObjectPool.Instance.Instantiate(loadinfo.asset as GameObject);
		}
	}
	public static class ResourcesWaiterHolder
	{
		private static Dictionary<string,AsyncGameObjectWaiter> m_GameObjectWaiter = new Dictionary<string, AsyncGameObjectWaiter>();
		public static bool RegGameObjectWaiter(string key,string callbackName)
		{
			// A duplicate name is rejected, and the first registration is kept.
			if(m_GameObjectWaiter.ContainsKey(key))
				return false;
			AsyncGameObjectWaiter waiter = new AsyncGameObjectWaiter();
			waiter.m_luaFunc = LuaClient.Instance.Lua.GetFunction(callbackName,true);
			m_GameObjectWaiter.Add(key,waiter);
			return true;
		}
		public static bool CreateGameObject(string waiterName,string path,int key,LoadPriority priority)
		{
			AsyncGameObjectWaiter waiter = null;
			// An unknown waiter name returns false and loads nothing.
			if(!m_GameObjectWaiter.TryGetValue(waiterName,out waiter))
				return false;

			var sync_go = GameObjectPool.Instance.Instantiate(path);
			if(sync_go != null)
			{
				// On the synchronous path the Lua callback runs before this method returns.
				waiter.NoticeLuaReady(sync_go,true,key);
			}
			else
			{
				AsyncLoadInfo loadinfo =  ResourcesManager.Instance.AsyncLoadResource<GameObject>(path,".prefab",priority,AssetBundleSystem.AssetBundleUnloadMode.Early,false);
				waiter.WaitResources(loadinfo, key);
			}
			return true;
		}
		public static  void  Cancel()
		{
			//清除掉所有正在等待的资源
			foreach(var waiter in m_GameObjectWaiter) 
			{
				waiter.Value.Cancel();
			}
		}
		public static void Release ()
		{
			foreach(var waiter in m_GameObjectWaiter)
			{
				waiter.Value.Release();
			}
			// Pending loads are not cancelled here; once the map is cleared, the same names can be
			// registered again.
			m_GameObjectWaiter.Clear();
		}
	}
}
