/*
 * Records load timings into a singleton created on first use, then writes them to a report file
 * and the Unity console. BeginSnap opens a snapshot and EndSnap stops sampling. Between the two,
 * named spans can be recorded at three levels: for the whole snapshot, for a loading task keyed by
 * path, or for a task inside a named module. Model nodes also keep a list of repeated spans for
 * each task. SaveLog hands the current snapshot to a coroutine that spreads the output over
 * several frames. The public sampling methods are Conditional on EnableLoadStatistics, so their
 * calls compile away when that symbol is undefined.
 */
using LuaInterface;
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

namespace GameToolAbout
{
	public class LoadingStatisticsReport
	{
		/*入口*/
		public static LoadingStatisticsReport instance
		{
			// The getter does no locking, and the private constructor makes this the only way to
			// get an instance.
			get
			{
				if( _instance == null )
				{
					_instance = new LoadingStatisticsReport();
				}
				return _instance;
			}
		}


		/*开始采样*/
		[Conditional("EnableLoadStatistics")]
		public void BeginSnap( string title )
		{
			// A snapshot left from an earlier BeginSnap is moved into snapHistory, so SaveLog only
			// ever sees the newest one.
			if( currentSnap != null )
			{
				snapHistory.Add( currentSnap );
				currentSnap = null;
			}

			currentSnap = new LoadingSnap();
			DateTime time1 = DateTime.Now;
			// Local year, month, day, hour, minute and second are appended without zero padding.
			// The title also names the report file, so two snapshots with the same title in the
			// same second append to one file.
			currentSnap.title = string.Format( "{0}_{1}-{2}-{3}-{4}-{5}-{6}", title
				   , time1.Year
				   , time1.Month
				   , time1.Day
				   , time1.Hour
				   , time1.Minute
				   , time1.Second );
			// This and every later tick come from DateTime.Now, in 100-nanosecond units.
			currentSnap.beginTick = time1.Ticks;
			isSampling = true;
		}

		/*结束采样*/
		[Conditional( "EnableLoadStatistics" )]
		public void EndSnap()
		{
			// Needs a prior BeginSnap, since currentSnap is dereferenced. The snapshot stays
			// current afterwards, so SaveLog can still write it.
			currentSnap.endTick = GetCurrentTick();
			isSampling = false;
		}

		/*将采样内容保存文本*/
		[Conditional("EnableLoadStatistics")]
		public void SaveLog()
		{
			// The snapshot reference is captured at this call, so a later BeginSnap does not
			// change what gets saved.
			GameEngine.Instance.Ep.StartCoroutine( SaveToFile( currentSnap ));
		}

		[NoToLuaAttribute] /*目前可能存在连接库时，将该接口传输过去导致连接库失败 暂时屏蔽*/
		public static double GetCost( long beginTick, long endTick )
		{
		   // A tick difference of 25,000,000 makes a 2.5-second TimeSpan, returned as 2500.
		   TimeSpan timeSpan= new TimeSpan( endTick - beginTick);

			return timeSpan.TotalMilliseconds;
		}


		/*将采样内容保存文本*/
		private IEnumerator SaveToFile( LoadingSnap snap )
		{
			string rootPath =Application.persistentDataPath;
			string path = string.Format( "{0}/{1}.report", rootPath,snap.title);

			// The file is opened in append mode with UTF-16 encoding, so saving again under the
			// same title adds to the existing report rather than replacing it.
			using( StreamWriter w = new StreamWriter( path, true, Encoding.Unicode ))
			{

				int tabLv = 0;
                string tabStr = string.Empty;
				// The header holds the title, the raw begin and end ticks and the cost in
				// milliseconds. The snapshot-level key nodes follow, indented one tab.
				string title = string.Format("{0}\tbegin: {1} end: {2}\tcost:{3}",snap.title,snap.beginTick,snap.endTick,GetCost(snap.beginTick,snap.endTick)); 
				w.WriteLine(title);
				tabLv = 1;                
				tabStr = GetTabString( tabLv );
				foreach(KeyValuePair<string,KeyNode> data in snap.m_keyNodes)
				{
					w.WriteLine( data.Value.GetString( tabStr ));
				}

				// Yielding inside the using block keeps the writer open across the frame, and the
				// remaining sections are written when the coroutine resumes.
				yield return null;

				w.WriteLine("--------loading task------------------");
				tabLv = 1;
				tabStr = GetTabString( tabLv );
				string tab2 = GetTabString( tabLv + 1);
				// Each task prints its path unindented, then its key nodes and model nodes one tab
				// deep.
				foreach(KeyValuePair<string,LoadingTask> tasks in snap.m_tasks)
				{
					LoadingTask task = tasks.Value;
					w.WriteLine(task.loadPath);

					foreach(KeyValuePair<string,KeyNode> data in task.m_data)
					{
						w.WriteLine( data.Value.GetString( tabStr ));
					}

					foreach(KeyValuePair<string,ModelNode> nodes in  task.m_ModelNodes)
					{
						w.WriteLine(nodes.Value.GetString(tabStr));
					}
				}

				w.WriteLine("--------loading Module------------------");
				// For each module, the name is printed, then each task path with one tab and its
				// nodes with two tabs.
				foreach(KeyValuePair<string,Dictionary<string,LoadingTask>> tasksPairs in snap.m_modules)
				{
					w.WriteLine(tasksPairs.Key);
					Dictionary<string,LoadingTask> tasks = tasksPairs.Value;
					tabStr = GetTabString(2);
					foreach(KeyValuePair<string,LoadingTask> tasksPair in tasks)
					{
						LoadingTask task = tasksPair.Value;
						w.WriteLine(string.Format("\t{0}",task.loadPath));

						foreach(KeyValuePair<string,KeyNode> data in task.m_data)
						{
							w.WriteLine( data.Value.GetString( tabStr ));
						}

						foreach(KeyValuePair<string,ModelNode> nodes in  task.m_ModelNodes)
						{
							w.WriteLine(nodes.Value.GetString(tabStr));
						}
					}					
				}             
				w.Close();
			}


			// The same content is echoed to the console, built from strings with trailing newlines
			// rather than read back from the file.
			string outLog = string.Empty;
			outLog = string.Format("{0}\tbegin: {1} end: {2}\tcost:{3}\n",snap.title,snap.beginTick,snap.endTick,GetCost(snap.beginTick,snap.endTick)); 
			string tab = GetTabString(1);
			foreach(KeyValuePair<string,KeyNode> data in snap.m_keyNodes)
			{
				outLog = string.Format("{0}{1}\n",outLog, data.Value.GetString( tab ));
			}
			Debug.Log(outLog);

			yield return null;

			outLog = string.Empty;
			Debug.Log("--------loading task------------------\n");
			tab = GetTabString(1);
			// Each task gets its own Debug.Log and a one-frame yield. outLog is then cleared so
			// the next message holds only that task.
			foreach(KeyValuePair<string,LoadingTask> tasks in snap.m_tasks)
			{
				LoadingTask task = tasks.Value;
				outLog = string.Format("{0}{1}\n",outLog,task.loadPath);

				foreach(KeyValuePair<string,KeyNode> data in task.m_data)
				{
					outLog = string.Format("{0}{1}\n",outLog, data.Value.GetString( tab ));
				}

				foreach(KeyValuePair<string,ModelNode> nodes in  task.m_ModelNodes)
				{
					outLog = string.Format("{0}{1}\n",outLog, nodes.Value.GetString(tab));
				}
				Debug.Log(outLog);
				yield return null;
				outLog = string.Empty;
			}

			outLog = string.Empty;
			Debug.Log("--------loading task------------------\n");
			foreach(KeyValuePair<string,Dictionary<string,LoadingTask>> pairs in snap.m_modules)
			{
				Debug.Log(pairs.Key);
				Dictionary<string,LoadingTask> tasks = pairs.Value;
				tab = GetTabString(2);
				foreach(KeyValuePair<string,LoadingTask> tasksPair in tasks)
				{
					LoadingTask task = tasksPair.Value;
					outLog = string.Format("{0}{1}\n",outLog,task.loadPath);

					foreach(KeyValuePair<string,KeyNode> data in task.m_data)
					{
						outLog = string.Format("{0}{1}\n",outLog, data.Value.GetString( tab ));
					}

					foreach(KeyValuePair<string,ModelNode> nodes in  task.m_ModelNodes)
					{
						outLog = string.Format("{0}{1}\n",outLog, nodes.Value.GetString(tab));
					}
					Debug.Log(outLog);
					yield return null;
					outLog = string.Empty;
				}					
			}
		}

		/// <summary>
		/// Builds lv tab characters: 2 gives two tabs, while 0 or a negative value gives an empty
		/// string because the loop never runs.
		/// </summary>
		private static  string GetTabString( int lv )
		{
			string v = string.Empty;

			for( int cur = 0 ; cur < lv ; ++cur )
			{
				v = string.Format( "{0}\t", v );
			}

			return v;
		}

		/*为某次采样添加Keynode采样，由于是主线程对于currentSnap变量的改变，所以不用考虑线程安全*/
        [Conditional("EnableLoadStatistics")]
		public void AddKeyNode( string title )
		{
			// Every recording method returns early unless sampling is on, so calls made before
			// BeginSnap or after EndSnap are dropped.
			if( !isSampling) return;
			KeyNode node = new KeyNode();
			node.title = title;
			// A title already present in this snapshot makes Dictionary.Add throw, whereas
			// KeyNodeBegin reuses the existing node.
			currentSnap.m_keyNodes.Add( title, node );
		}

		[Conditional("EnableLoadStatistics")]
		public void KeyNodeBegin( string title )
		{
			if( !isSampling) return;

			KeyNode node = null;

			if( !currentSnap.m_keyNodes.TryGetValue( title, out node ))
			{
				node= new KeyNode();
				node.title = title;

				 currentSnap.m_keyNodes.Add( title,node );
			}

			// Beginning the same title again overwrites beginTick, so only the latest span of a
			// key node is kept.
			node.beginTick = GetCurrentTick();
		}

		[Conditional( "EnableLoadStatistics" )]
		public void KeyNodeEnd( string title )
		{
			if( !isSampling) return;

			KeyNode node = null;
			if( !currentSnap.m_keyNodes.TryGetValue( title, out node ))
			{
				// Ending a title that was never added or begun only logs a warning and creates no
				// node.
				Debug.LogWarning( string.Format( "{0} keyNode has not be added", title  ));
				return;
			}

			node.endTick = GetCurrentTick();
		}

		[Conditional("EnableLoadStatistics")]
		public void AddLoadingTask( string path )
		{
			if( !isSampling) return;

			LoadingTask task = new LoadingTask();
			task.loadPath = path;
			// Registering the same path twice in one snapshot throws, because paths are dictionary
			// keys.
			currentSnap.m_tasks.Add( path , task );
		}


	   [Conditional("EnableLoadStatistics")]
		public void AddKeyNode(  string LoadingPath, string title )
		{
			if( !isSampling) return;

			// A path not registered through AddLoadingTask in this snapshot is ignored without a
			// warning.
			if( !currentSnap.m_tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = currentSnap.m_tasks[LoadingPath];
			KeyNode node = new KeyNode();
			node.title = title;
			task.m_data.Add( title, node );
		}

		[Conditional("EnableLoadStatistics")]
		public void KeyNodeBegin( string LoadingPath, string title )
		{
			if( !isSampling) return;
			if( !currentSnap.m_tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = currentSnap.m_tasks[LoadingPath];
			KeyNode node = null;
			if( ! task.m_data.ContainsKey(title) )
			{
				node = new KeyNode();
				node.title = title;
				task.m_data.Add( title, node );
			}
			else  node =  task.m_data[title];

			node.beginTick = GetCurrentTick();
		}

		[Conditional( "EnableLoadStatistics" )]
		public void KeyNodeEnd( string LoadingPath, string title )
		{
			if( !isSampling) return;
			if( !currentSnap.m_tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = currentSnap.m_tasks[LoadingPath];
			KeyNode node = null;
			if( ! task.m_data.ContainsKey(title) )
			{
				Debug.LogWarning(string.Format("{0} keyNode has not be added",title));
				return;
			}
			node =  task.m_data[title];
			node.endTick = GetCurrentTick();
		}

		[Conditional("EnableLoadStatistics")]
		public void AddLoadingTaskToModule( string modelname ,string path )
		{
			if( !isSampling) return;

			LoadingTask task = new LoadingTask();
			task.loadPath = path;
			Dictionary<string,LoadingTask> tasks = null;
			// The module's task dictionary is created with its first task. These tasks are
			// separate from m_tasks, so one path can appear in both, but repeating a path within
			// one module throws.
			if( !currentSnap.m_modules.ContainsKey( modelname) ){
				tasks = new Dictionary<string, LoadingTask>();
				currentSnap.m_modules.Add(modelname,tasks);
			}else{
				tasks = currentSnap.m_modules[modelname];
			}

			tasks.Add( path , task );
		}

		[Conditional("EnableLoadStatistics")]
		public void KeyNodeBegin( string  modelname, string LoadingPath, string title )
		{
			if( !isSampling) return;
			// Needs both the module name and a path registered through AddLoadingTaskToModule;
			// otherwise the call does nothing.
			if( !currentSnap.m_modules.ContainsKey(modelname))return;
			Dictionary<string,LoadingTask>  tasks= currentSnap.m_modules[modelname];
			if( !tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = tasks[LoadingPath];
			KeyNode node = null;
			if( ! task.m_data.ContainsKey(title) )
			{
				node = new KeyNode();
				node.title = title;
				task.m_data.Add( title, node );
			}
			else  node =  task.m_data[title];

			node.beginTick = GetCurrentTick();
		}


		[Conditional( "EnableLoadStatistics" )]
		public void KeyNodeEnd(  string modelname, string LoadingPath, string title )
		{
			if( !isSampling) return;

			if( !currentSnap.m_modules.ContainsKey(modelname))return;
			Dictionary<string,LoadingTask>  tasks= currentSnap.m_modules[modelname];
			if( !tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = tasks[LoadingPath];
			KeyNode node = null;
			if( ! task.m_data.ContainsKey(title) )
			{
				Debug.LogWarning(string.Format("{0} keyNode has not be added",title));
				return;
			}
			node =  task.m_data[title];
			node.endTick = GetCurrentTick();
		}

		[Conditional("EnableLoadStatistics")]
		public void ModelNodeBegin( string LoadingPath, string title )
		{
			if( !isSampling) return;

			if( !currentSnap.m_tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = currentSnap.m_tasks[LoadingPath];
			ModelNode node = null;
			if( ! task.m_ModelNodes.ContainsKey(title) )
			{
				node = new ModelNode();
				node.title = title;
				task.m_ModelNodes.Add( title, node );
			}
			else  node =  task.m_ModelNodes[title];

			// Unlike key nodes, each Begin appends a new sample, so a title loaded several times
			// keeps every span.
			ModelNode.TimeSamp ts = new ModelNode.TimeSamp();
			ts.beginTick = GetCurrentTick();
			node.timeSamps.Add(ts);
		}

		[Conditional("EnableLoadStatistics")]
		public void ModelNodeEnd( string LoadingPath, string title )
		{
			if( !isSampling) return;
			if( !currentSnap.m_tasks.ContainsKey(LoadingPath))return;

			LoadingTask task = currentSnap.m_tasks[LoadingPath];
			ModelNode node = null;
			if( ! task.m_ModelNodes.ContainsKey(title) )
			{
				Debug.LogWarning(string.Format("{0} keyNode has not be added",title));
				return;
			}
			node =  task.m_ModelNodes[title];
			// Only the newest sample is closed. With Begin, Begin, End, End, the first sample
			// never gets an endTick and the second has its endTick set twice.
			if(node.timeSamps.Count > 0)
				node.timeSamps[node.timeSamps.Count - 1].endTick =GetCurrentTick();
		}

		private static long GetCurrentTick()
		{
			return DateTime.Now.Ticks; 
		}

		private LoadingStatisticsReport()
		{

		}

		private static LoadingStatisticsReport _instance = null;
		private LoadingSnap currentSnap;
		/// <summary>
		/// Holds snapshots replaced by BeginSnap; the current one joins only on the next BeginSnap.
		/// </summary>
		private List<LoadingSnap> snapHistory = new List<LoadingSnap>();

		/// <summary>
		/// True from BeginSnap until EndSnap; SaveLog does not check it.
		/// </summary>
		private bool isSampling = false;
	}
}
