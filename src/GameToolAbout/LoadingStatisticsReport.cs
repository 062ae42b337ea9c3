using System.Diagnostics;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
#if LOADING_REPORT_A
using Logger = Thanos.Debugger.Logger;
#endif
namespace GameToolAbout
{
    /// <summary>
    /// One timed phase. Ticks are raw Stopwatch timestamps, and a side never set stays 0.
    /// </summary>
    class KeyNode
    {
        public string title;
        public long beginTick;
        public long endTick;
        public string GetString(string tab)
        {
            double cost = (endTick - beginTick) * 1000.0 / Stopwatch.Frequency;
            return string.Format("{0}{1}:\tbegin: {2} end: {3} cost: {4}", tab, title, beginTick, endTick, cost);
        }
    }

    /// <summary>
    /// A phase that can run many times. Each begin adds a sample, and each end closes the newest
    /// one.
    /// </summary>
    class ModelNode
    {
        public class TimeSamp
        {
            public long beginTick;
            public long endTick;
        }
        public string title;
        public List<TimeSamp> timeSamps = new List<TimeSamp>();

        public string GetString(string tab)
        {
            string ret = string.Format("{0}{1}:\n", tab, title);
            tab += "\t";
            string timeRet = string.Empty;
            for (int i = 0; i < timeSamps.Count; i++)
            {
                double cost = (timeSamps[i].endTick - timeSamps[i].beginTick) * 1000.0 / Stopwatch.Frequency;
                timeRet = string.Format("{0}{1}{2}:begin: {3} end: {4} cost: {5}\n",
                    timeRet, tab, i, timeSamps[i].beginTick, timeSamps[i].endTick, cost);
            }
            ret += timeRet;
            return ret;
        }
    }

    class LoadingTask
    {
        public string loadPath;
        public Dictionary<string, KeyNode> m_data = new Dictionary<string, KeyNode>();
        public Dictionary<string, ModelNode> m_ModelNodes = new Dictionary<string, ModelNode>();
    }

    /// <summary>
    /// One report holds snap-level key nodes, tasks by load path, and module names mapped to tasks
    /// by load path. Module tasks are separate from m_tasks, even for the same path.
    /// </summary>
    class LoadingSnap
    {
        public string title;
        public long beginTick;
        public long endTick;
        public Dictionary<string, KeyNode> m_keyNodes = new Dictionary<string, KeyNode>();
        public Dictionary<string, LoadingTask> m_tasks = new Dictionary<string, LoadingTask>();
        public Dictionary<string, Dictionary<string, LoadingTask>> m_modules = new Dictionary<string, Dictionary<string, LoadingTask>>();
    }

#if LOADING_REPORT_A // another version of the report; the build takes LoadingStatisticsReport.2.cs, which its Lua wrap was made for
    /// <summary>
    /// Records timings for one snap at a time. Most methods dereference m_curSnap, so they must be
    /// called between BeginSnap and EndSnap.
    /// </summary>
    public class LoadingStatisticsReport
    {
        LoadingSnap m_curSnap;
        public void BeginSnap(string title)
        {
            // Any open snap is ended, and so logged, before the new one starts.
            EndSnap();
            m_curSnap = new LoadingSnap();
            m_curSnap.title = title;
            m_curSnap.beginTick = Stopwatch.GetTimestamp();
        }

        /// <summary>
        /// Logs only when a snap is open. With none open, it only leaves m_curSnap null.
        /// </summary>
        public void EndSnap()
        {
            if (m_curSnap != null)
            {
                Logger.Log(ToString());
            }
            m_curSnap = null;
        }

        /// <summary>
        /// Overwrites loaderLog.txt in the working directory. Needs an open snap, because ToString
        /// reads it.
        /// </summary>
        public void SaveLog()
        {
            using (FileStream file = new FileStream("loaderLog.txt", System.IO.FileMode.Create))
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(ToString());
                file.Write(bytes, 0, bytes.Length);
                file.Flush();
            }
        }

        public void AddKeyNode(string title)
        {
            KeyNode node = new KeyNode();
            node.title = title;
            // Dictionary.Add throws on a duplicate title.
            m_curSnap.m_keyNodes.Add(title, node);
        }

        /// <summary>
        /// Creates the task for loadPath on first use. A duplicate title within that task throws.
        /// </summary>
        public void AddKeyNode(string title, string loadPath)
        {
            KeyNode node = new KeyNode();
            LoadingTask task = null;
            if (!m_curSnap.m_tasks.TryGetValue(loadPath, out task))
            {
                task = new LoadingTask();
                task.loadPath = loadPath;
                m_curSnap.m_tasks.Add(loadPath, task);
            }
            node.title = title;
            task.m_data.Add(title, node);
        }

        /// <summary>
        /// Unknown titles are ignored, so a begin before AddKeyNode records nothing.
        /// </summary>
        public void KeyNodeBegin(string title)
        {
            KeyNode node = null;
            if (m_curSnap.m_keyNodes.TryGetValue(title, out node))
            {
                node.beginTick = Stopwatch.GetTimestamp();
            }
        }

        public void KeyNodeBegin(string title, string loadPath)
        {
            LoadingTask task = null;
            if (m_curSnap.m_tasks.TryGetValue(loadPath, out task))
            {
                KeyNode node = null;
                if (task.m_data.TryGetValue(title, out node))
                {
                    node.beginTick = Stopwatch.GetTimestamp();
                }
            }
        }

        public void KeyNodeBegin(string title, string loadPath, string module)
        {
            Dictionary<string, LoadingTask> moduleTasks = null;
            LoadingTask task = null;
            if (m_curSnap.m_modules.TryGetValue(module, out moduleTasks))
            {
                if (moduleTasks.TryGetValue(loadPath, out task))
                {
                    KeyNode node = null;
                    if (task.m_data.TryGetValue(title, out node))
                    {
                        node.beginTick = Stopwatch.GetTimestamp();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the begin overloads, this one does nothing when no snap is open.
        /// </summary>
        public void KeyNodeEnd(string title)
        {
            KeyNode node = null;
            if (m_curSnap != null)
            {
                if (m_curSnap.m_keyNodes.TryGetValue(title, out node))
                {
                    node.endTick = Stopwatch.GetTimestamp();
                }
            }
        }

        public void KeyNodeEnd(string title, string loadPath)
        {
            LoadingTask task = null;
            if (m_curSnap.m_tasks.TryGetValue(loadPath, out task))
            {
                KeyNode node = null;
                if (task.m_data.TryGetValue(title, out node))
                {
                    node.endTick = Stopwatch.GetTimestamp();
                }
            }
        }

        public void KeyNodeEnd(string title, string loadPath, string module)
        {
            Dictionary<string, LoadingTask> moduleTasks = null;
            LoadingTask task = null;
            if (m_curSnap != null)
            {
                if (m_curSnap.m_modules.TryGetValue(module, out moduleTasks))
                {
                    if (moduleTasks.TryGetValue(loadPath, out task))
                    {
                        KeyNode node = null;
                        if (task.m_data.TryGetValue(title, out node))
                        {
                            node.endTick = Stopwatch.GetTimestamp();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A path already present keeps its task and nodes.
        /// </summary>
        public void AddLoadingTask(string loadPath)
        {
            LoadingTask task = null;
            if (!m_curSnap.m_tasks.TryGetValue(loadPath, out task))
            {
                task = new LoadingTask();
                task.loadPath = loadPath;
                m_curSnap.m_tasks.Add(loadPath, task);
            }
        }

        /// <summary>
        /// Creates the module and its task on demand. Repeated calls change nothing.
        /// </summary>
        public void AddLoadingTaskToModule(string loadPath, string module)
        {
            LoadingTask task = null;
            Dictionary<string, LoadingTask> moduleTasks = null;
            if (!m_curSnap.m_modules.TryGetValue(module, out moduleTasks))
            {
                moduleTasks = new Dictionary<string, LoadingTask>();
                m_curSnap.m_modules.Add(module, moduleTasks);
            }

            if (!moduleTasks.TryGetValue(loadPath, out task))
            {
                task = new LoadingTask();
                task.loadPath = loadPath;
                moduleTasks.Add(loadPath, task);
            }
        }

        /// <summary>
        /// Only tasks in m_tasks are sampled. A null or empty path, or a path added only to a
        /// module, is ignored.
        /// </summary>
        public void ModelNodeBegin(string key, string loadPath)
        {
            ModelNode node = null;
            LoadingTask task = null;
            if (!string.IsNullOrEmpty(loadPath))
            {
                if (m_curSnap.m_tasks.TryGetValue(loadPath, out task))
                {
                    if (!task.m_ModelNodes.TryGetValue(key, out node))
                    {
                        node = new ModelNode();
                        node.title = key;
                        task.m_ModelNodes.Add(key, node);
                    }
                    node.timeSamps.Add(new ModelNode.TimeSamp { beginTick = Stopwatch.GetTimestamp() });
                }
            }
        }
        public void ModelNodeEnd(string key, string loadPath)
        {
            ModelNode node = null;
            LoadingTask task = null;
            if (!string.IsNullOrEmpty(loadPath))
            {
                if (m_curSnap.m_tasks.TryGetValue(loadPath, out task))
                {
                    if (task.m_ModelNodes.TryGetValue(key, out node))
                    {
                        // Closes the newest sample. A second end without a new begin overwrites
                        // that sample's end.
                        node.timeSamps[node.timeSamps.Count - 1].endTick = Stopwatch.GetTimestamp();
                    }
                }
            }
        }

        /// <summary>
        /// Layout: snap key nodes sit one tab deep. Each task's load line is flush left with its
        /// nodes two tabs deep. Each module name is flush left, with its load lines two tabs deep
        /// and their nodes three. tab is reset after each task and module so the depth does not
        /// grow.
        /// </summary>
        public override string ToString()
        {
            string ret = "--------------StartSnap---------------\n";
            ret += string.Format("Snap name: {0}\n", m_curSnap.title);
            string tab = "\t";
            foreach (var keynode in m_curSnap.m_keyNodes)
            {
                ret += keynode.Value.GetString("\t") + '\n';
            }
            foreach (var task in m_curSnap.m_tasks)
            {
                ret += string.Format("load: {0}\n", task.Key);
                tab += '\t';
                foreach (var kn in task.Value.m_data)
                {
                    ret += kn.Value.GetString(tab) + '\n';
                }
                foreach (var mn in task.Value.m_ModelNodes)
                {
                    ret += mn.Value.GetString(tab) + '\n';
                }
                tab = "\t";
            }
            foreach (var module in m_curSnap.m_modules)
            {
                ret += string.Format("{0}:\n", module.Key);
                tab += '\t';
                foreach (var task in module.Value)
                {
                    ret += string.Format("{0}load: {1}\n", tab, task.Key);
                    string childTab = tab + '\t';
                    foreach (var kn in task.Value.m_data)
                    {
                        ret += kn.Value.GetString(childTab) + '\n';
                    }
                    foreach (var mn in task.Value.m_ModelNodes)
                    {
                        ret += mn.Value.GetString(childTab) + '\n';
                    }
                }
                tab = "\t";
            }
            ret += "--------------EndSnap---------------\n";
            return ret;
        }

        /// <summary>
        /// The one shared report. Lua reaches it through the instance property.
        /// </summary>
        public static readonly LoadingStatisticsReport instance = new LoadingStatisticsReport();
    }
#endif
}
