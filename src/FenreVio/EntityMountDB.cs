/*
 * Keeps a two-level static table in which a prefix selects a table of names, each mapped to a full
 * path. Reg creates the prefix table on first use and refuses duplicate names, so the first path
 * for a pair wins. Get returns null when either level is missing.
 */
using System.Collections.Generic;

namespace FenreVio{
	public static class EntityMountDB
	{

		public static bool Reg(string prefix, string name, string fullpath){
			Dictionary<string, string> subDic = null;
			if (!m_data.TryGetValue (prefix, out subDic)) {
				subDic = new Dictionary<string, string>();
				m_data.Add (prefix, subDic);
			}
				

			if (subDic.ContainsKey (name)){
				return false;
			}
			subDic.Add (name, fullpath);
			return true;
		}

		public static string Get(string prefix, string name){
			Dictionary<string, string> subDic = null;
			if (!m_data.TryGetValue (prefix, out subDic))
				return null;

			string fullPath = null;
			if (!subDic.TryGetValue (name,out fullPath))
				return null;
			return fullPath;
		}

		private static Dictionary<string, Dictionary<string, string>>   m_data 
			= new Dictionary<string, Dictionary<string, string>>();
	}
}
