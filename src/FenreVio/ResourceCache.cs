/*
 * Keeps loaded assets cached by lowercase path, with a reverse map from asset object to the same
 * entry so reference counts can be changed through either key. CacheRes adds entries and the
 * increase and decrease methods adjust counts. ClearCache unloads entries through
 * ResourcesManager, either all of them or only those no longer referenced. DebugInfo builds a
 * readable listing grouped by asset type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FenreVio;

namespace FenreVio
{
	/// <summary>
	/// 资源缓存数据
	/// </summary>
	class ResourceCacheInfo
	{
		public string m_lowPath;
		public UnityEngine.Object m_res;
		/// <summary>
		/// Starts at 0 and has no lower bound, so extra decreases make it negative.
		/// </summary>
		private int m_referenceCnt;

		public int getReferenceCount()
		{
			return m_referenceCnt;
		}

		public int increaseReferenceCount()
		{
			return m_referenceCnt += 1;
		}

		public int decreaseReferenceCount()
		{
			return m_referenceCnt -= 1;
		}
	}

	class ResourcesCacheHandler : Singleton<ResourcesCacheHandler>
	{
		protected Dictionary<string, ResourceCacheInfo> m_cacheData = new Dictionary<string, ResourceCacheInfo>();
		protected Dictionary<UnityEngine.Object, ResourceCacheInfo> m_objToInfo = new Dictionary<UnityEngine.Object, ResourceCacheInfo>();
		private List<string> _toRemove = new List<string>();

		/// <summary>
		/// 缓存资源
		/// 
		/// </summary>
		/// <param name="lowPath">小写路径</param>
		/// <param name="obj"></param>
		public ResourceCacheInfo CacheRes(string lowPath, UnityEngine.Object obj)
		{
			ResourceCacheInfo info = null;
			// A path already cached returns its existing entry unchanged, even if obj differs. The
			// same object under a second path makes m_objToInfo.Add throw.
			if (m_cacheData.TryGetValue(lowPath, out info))
			{
				return info;
			}
			info = new ResourceCacheInfo();
			info.m_lowPath = lowPath;
			info.m_res = obj;
			m_cacheData.Add(lowPath, info);
			m_objToInfo.Add(obj, info);
			return info;
		}

		public int increaseReferenceCount(string lowPath)
		{
			ResourceCacheInfo info = null;
			if (!m_cacheData.TryGetValue(lowPath, out info))
			{
				return 0;
			}
			return info.increaseReferenceCount();
		}

		public int increaseReferenceCount(UnityEngine.Object res)
		{
			ResourceCacheInfo info = null;
			if (!m_objToInfo.TryGetValue(res, out info))
			{
				return 0;
			}
			return info.increaseReferenceCount();
		}

		public int decreaseReferenceCount(string lowPath)
		{
			ResourceCacheInfo info = null;
			if (!m_cacheData.TryGetValue(lowPath, out info))
			{
				// An unknown path returns 0, the same value a count reaching zero gives.
				return 0;
			}

			return info.decreaseReferenceCount();
		}

		public int decreaseReferenceCount(UnityEngine.Object res)
		{
			ResourceCacheInfo info = null;
			if (!m_objToInfo.TryGetValue(res, out info))
			{
				return 0;
			}

			return info.decreaseReferenceCount();
		}

		public bool Contains(string lowPath)
		{
			return m_cacheData.ContainsKey(lowPath);
		}

		public ResourceCacheInfo TryGetCache(string lowPath)
		{
			ResourceCacheInfo info = null;
			m_cacheData.TryGetValue(lowPath, out info);
			return info;
		}

		/// <summary>
		/// 清理缓存
		/// </summary>
		/// <param name="all">是否清除所有</param>
		public void ClearCache(bool all)
		{
			if (all)
			{
				foreach (KeyValuePair<string, ResourceCacheInfo> pair in m_cacheData)
				{
					ResourcesManager.Instance.UnLoadResource(pair.Value.m_res);
				}
				m_cacheData.Clear();
				m_objToInfo.Clear();
			}
			else
			{
				this._toRemove.Clear();
				int currentFrameCount = Time.frameCount;
				foreach (KeyValuePair<string, ResourceCacheInfo> pair in m_cacheData)
				{
					ResourceCacheInfo info = pair.Value;
					// Entries whose count was never increased are removed here too, since counts
					// start at 0.
					if (pair.Value.getReferenceCount() <= 0)
					{
						this._toRemove.Add(pair.Key);
						m_objToInfo.Remove(info.m_res);
						ResourcesManager.Instance.UnLoadResource(info.m_res);
					}
				}
				// Keys are removed after the loop because changing m_cacheData while enumerating
				// it would throw.
				for (int i = 0; i < this._toRemove.Count; i++)
				{
					this.m_cacheData.Remove(this._toRemove[i]);
				}
			}
		}

		public string DebugInfo(bool output)
		{
			Dictionary<Type, List<string>> dicType = new Dictionary<Type, List<string>>();
			Dictionary<Type, List<int>> dicInt = new Dictionary<Type, List<int>>();

			foreach (var pair in this.m_cacheData)
			{
				Type t = pair.Value.m_res.GetType();
				List<string> l;
				List<int> c;
				if (!dicType.TryGetValue(t, out l))
				{
					l = new List<string>();
					dicType.Add(t, l);
				}

				if (!dicInt.TryGetValue(t, out c))
				{
					c = new List<int>();
					dicInt.Add(t, c);
				}


				// Each type's list is kept sorted by descending count. The new entry goes before
				// the first smaller count and after any equal ones, so counts [5,2] plus 3 give
				// [5,3,2].
				int index = Math.Max(0, c.Count);
				int count = pair.Value.getReferenceCount();
				for (int i = 0; i < c.Count; i++)
				{
					if (c[i] < count)
					{
						index = Math.Max(i, 0);
						break;
					}
				}

				string temp = string.Format("path: {0} count: {1}", pair.Key, count);
				l.Insert(index, temp);
				c.Insert(index, count);
			}
			string str = "ResourcesCache";

			foreach (KeyValuePair<Type, List<string>> pair in dicType)
			{
				// The output is the header, then a line per type followed by one tab-indented
				// "path: ... count: ..." line per entry.
				str = string.Format("{0}\n{1}:", str, pair.Key.ToString());
				foreach (var s in pair.Value)
				{
					str = string.Format("{0}\n\t{1}", str, s);
				}
			}
			if (output)
				UnityEngine.Debug.Log(str);

			return str;
		}
	}
}
