/*
 * A static helper class that wraps engine, UI, resource, timer, scene, network and Lua-state calls
 * behind plain parameters such as ints, floats, strings and GameObjects. Most methods forward
 * directly to a singleton manager (ResourcesManager, GameObjectPool, C3DSceneGrid,
 * CGameTimerManager, AffectorManager and others), so those must exist before the matching helper
 * is called. Several methods take LuaFunction or LuaTable values and call back into the Lua state
 * held by LuaClient. The class keeps only two pieces of shared state: a reused list for visible
 * role ids and a lazily cached main camera. Integer bit operations and ObjectType checks take
 * plain ints and cast them before use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LANRAREL;
using FenreVio;
using Framework.Time;
using System.Linq;
using System.Runtime.InteropServices;
using LuaInterface;
using System.IO;

namespace LuaFramework
{
    public class Util
    {
        public static int Int(object o)
        {
            // Convert.ToInt32 rounds fractional input to the nearest even integer, so 2.5 gives 2
            // and 3.5 gives 4; null gives 0, and a non-numeric string throws FormatException.
            return Convert.ToInt32(o);
        }

        public static float Float(object o)
        {
            // Converts to single precision, rounds to two decimals and casts back to float, so
            // 1.23456 becomes 1.23, held as the nearest float value rather than exactly.
            return (float)Math.Round(Convert.ToSingle(o), 2);
        }

        public static long Long(object o)
        {
            return Convert.ToInt64(o);
        }

        public static int Random(int min, int max)
        {
            // Unity's integer Range excludes max, so Random(1, 4) yields 1, 2 or 3; the float
            // overload below includes max.
            return UnityEngine.Random.Range(min, max);
        }

        public static float Random(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        public static string Uid(string uid)
        {
            // Keeps only the text after the last underscore: "abc_12" gives "12". With no
            // underscore the index is -1, Remove(0, 0) removes nothing and the whole string is
            // returned.
            int index = uid.LastIndexOf('_');
            return uid.Remove(0, index + 1);
        }

        public static long GetTime()
        {
            // Milliseconds since the Unix epoch, found by subtracting the epoch's ticks from the
            // current UTC ticks; the cast drops any fractional millisecond.
            TimeSpan ts = new TimeSpan(DateTime.UtcNow.Ticks - new DateTime(1970, 1, 1, 0, 0, 0).Ticks);
            return (long)ts.TotalMilliseconds;
        }

        public static string GetSysLanguage()
        {
            // Returns the SystemLanguage enum name, such as "English", not a language code.
            return Application.systemLanguage.ToString();
        }

        /// <summary>
        /// 搜索子物体组件-GameObject版
        /// </summary>
        static public T Get<T>(GameObject go, string subnode) where T : Component
        {
            // Returns null when go is null, when no child matches the path, or when the child has
            // no T; Transform.Find also accepts slash-separated paths such as "a/b".
            if (go != null)
            {
                Transform sub = go.transform.Find(subnode);
                if (sub != null) return sub.GetComponent<T>();
            }
            return null;
        }

        /// <summary>
        /// 搜索子物体组件-Transform版
        /// </summary>
        static public T Get<T>(Transform go, string subnode) where T : Component
        {
            if (go != null)
            {
                Transform sub = go.Find(subnode);
                if (sub != null) return sub.GetComponent<T>();
            }
            return null;
        }

        /// <summary>
        /// 搜索子物体组件-Component版
        /// </summary>
        static public T Get<T>(Component go, string subnode) where T : Component
        {
            // Unlike the two overloads above, nothing is null-checked here, so a null go or a
            // missing child throws NullReferenceException instead of returning null.
            return go.transform.Find(subnode).GetComponent<T>();
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        static public T Add<T>(GameObject go) where T : Component
        {
            if (go != null)
            {
                // Every existing T on go is removed before one new T is added, so at most one T
                // from this call remains once the frame ends.
                T[] ts = go.GetComponents<T>();
                for (int i = 0; i < ts.Length; i++)
                {
                    // Destroy is deferred to the end of the frame, so during the rest of this
                    // frame GetComponent<T> may still find the old component.
                    if (ts[i] != null) GameObject.Destroy(ts[i]);
                }
                return go.gameObject.AddComponent<T>();
            }
            return null;
        }

        public static int GetServerTime()
        {
            return Connection.GetInstance().GetServerTime();
        }

        public static string GetServerMilliSecond()
        {
            // Integer division turns microseconds into milliseconds and truncates: 1234567
            // microseconds gives "1234".
            return (Connection.GetInstance().GetServerTimeInMicroSec() / 1000L).ToString();
        }

        /// <summary>
        /// 添加组件
        /// </summary>
        static public T Add<T>(Transform go) where T : Component
        {
            // A null Transform throws here on go.gameObject, before the null check in the
            // GameObject overload can run.
            return Add<T>(go.gameObject);
        }

        /// <summary>
        /// 查找子对象
        /// </summary>
        static public GameObject Child(GameObject go, string subnode)
        {
            // A null go throws on go.transform; only a missing child returns null.
            return Child(go.transform, subnode);
        }

        /// <summary>
        /// 查找子对象
        /// </summary>
        static public GameObject Child(Transform go, string subnode)
        {
            Transform tran = go.Find(subnode);
            if (tran == null) return null;
            return tran.gameObject;
        }

        /// <summary>
        /// 取平级对象
        /// </summary>
        static public GameObject Peer(GameObject go, string subnode)
        {
            return Peer(go.transform, subnode);
        }

        /// <summary>
        /// 取平级对象
        /// </summary>
        static public GameObject Peer(Transform go, string subnode)
        {
            // Searches the parent, so the result may be go itself if its own name matches; an
            // object without a parent throws here.
            Transform tran = go.parent.Find(subnode);
            if (tran == null) return null;
            return tran.gameObject;
        }

        /// <summary>
        /// 计算字符串的MD5值
        /// </summary>
        static public string md5(string source)
        {
            // Hashes the UTF-8 bytes of source and returns lowercase hex.
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(source);
            byte[] md5Data = md5.ComputeHash(data, 0, data.Length);
            md5.Clear();

            string destString = string.Empty;
            for (int i = 0; i < md5Data.Length; i++)
            {
                // Convert.ToString(b, 16) drops leading zeros, so byte 10 becomes "a" and PadLeft
                // turns it into "0a", keeping two characters per byte.
                destString += System.Convert.ToString(md5Data[i], 16).PadLeft(2, '0');

            }
            // The 16 hash bytes already give 32 characters, so this padding leaves the string
            // unchanged.
            destString = destString.PadLeft(32, '0');
            return destString;
        }

        /// <summary>
        /// 计算文件的MD5值
        /// </summary>
        static public string md5file(string file)
        {
            try
            {
                // Reads the whole file through the stream in ComputeHash; each byte is then
                // written as two lowercase hex digits, matching the format of md5 above.
                FileStream fs = new FileStream(file, FileMode.Open);
                System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] retVal = md5.ComputeHash(fs);
                fs.Close();

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, is rethrown as a plain Exception carrying
                // only the original message.
                throw new Exception("md5file() fail, error:" + ex.Message);
            }
        }

        static public string GetNews()
        {
            return PlatformConfig.ProgramNotice;
        }

        public static void ClearChild(Transform go)
        {
            if (go == null) return;
            // Walks children from last to first; Destroy only takes effect at the end of the
            // frame, so childCount still counts them afterwards in this frame.
            for (int i = go.childCount - 1; i >= 0; i--)
            {
                GameObject.Destroy(go.GetChild(i).gameObject);
            }
        }

        public static void AddClick(GameObject go, object luafuc)
        {
            // Each call adds another handler to onClick, so calling this twice for the same object
            // runs the Lua function twice per click.
            UIEventListener.Get(go).onClick += delegate (GameObject o)
            {
                // The cast happens at click time, so an argument that is not a LuaFunction only
                // fails with InvalidCastException when the object is clicked.
                LuaFunction fuc = (LuaFunction)luafuc;
                fuc.Call();
            };
        }

        public static void Log(string str)
        {
            Debug.Log(str);
        }

        public static void LogWarning(string str)
        {
            Debug.LogWarning(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }

        public static GameObject LoadAsset(AssetBundle bundle, string name)
        {
            // Returns null when the bundle has no asset of that name or it is not a GameObject,
            // because of the as cast.
            return bundle.LoadAsset(name, typeof(GameObject)) as GameObject;
        }

        public static void SetMainCameraOpen(bool flag)
        {
            if(CMainCamera.instance != null)
            {
                CMainCamera.instance.gameObject.SetActive(flag);
            }
        }
        public static void SetMiniMapCameraOpen(bool flag)
        {
            if(CMiniMapCamera.instance != null)
            {
                CMiniMapCamera.instance.gameObject.SetActive(flag);
            }
        }

        /// <summary>
        /// Builds the full type name as assembly plus "." plus classname, so ("Game", "Foo") looks
        /// up "Game.Foo"; the class must sit in a namespace named after its assembly.
        /// </summary>
        public static Component AddComponent(GameObject go,string assembly,string classname)
        {
            System.Reflection.Assembly assemblyInfo = System.Reflection.Assembly.Load(assembly);
            Type type = assemblyInfo.GetType(assembly+"."+classname);
            return go.AddComponent(type);
        }

        public static GameObject LoadPrefab(string name)
        {
            return ResourcesManager.Instance.LoadGameObject(name);
        }

        public static GameObject CreateObject(string path)
        {
            // Tries the pool by path first; only on a miss is the prefab loaded and handed to the
            // pool to instantiate.
            GameObject go = GameObjectPool.Instance.Instantiate(path);
            if(go == null)
            {
                GameObject original = ResourcesManager.Instance.LoadGameObject(path);
                go = GameObjectPool.Instance.Instantiate(original);
            }
            return go;
        }

        public static GameObject CreateEntityObject(string path, int objType)
        {
            GameObject go = GameObjectPool.Instance.Instantiate(path);
            if(go == null)
            {
                // If the path yields no prefab, a default resource chosen by the object type is
                // loaded instead; this branch instantiates directly rather than through the pool.
                GameObject original = ResourcesManager.Instance.LoadGameObject(path);
                if(original == null)
                {
                    ObjectType type = (ObjectType)objType;
                    string res = DefaultResources.GetDefaultResPathByObjectType(type);
                    original = ResourcesManager.Instance.LoadGameObject(res);
                }
                go = GameObject.Instantiate(original);
            }
            return go;
        }

        public static GameObject LoadUIPrefab(string name)
        {
            return UIResourcesManager.Instance.LoadUIGameObject(name);
        }

        public static void UnloadUIResources(UnityEngine.Object obj)
        {
            UIResourcesManager.Instance.UnLoadResource(obj);
        }

        public static void UnloadAllUIResources()
        {
            UIResourcesManager.Instance.ReleaseCache();
        }

        public static Texture LoadTexture(string name)
        {
            return UIResourcesManager.Instance.LoadUITexture(name);
        }
        public static Material LoadMaterial(string name)
        {
            return ResourcesManager.Instance.LoadResource<Material>(name,".mat");
        }

        public static LuaTable AddLua2GameObject(LuaTable script,GameObject obj)
        {
            if(script != null)
            {
                // A LuaBehaviour is added only when script is non-null; the same table is returned
                // in both cases.
                LuaBehaviour lb = obj.AddComponent<LuaBehaviour>();
            }
            return script;
        }

        public static void SetLabelText(GameObject go,string msg)
        {
            // Missing object or missing UILabel is logged as an error and the call returns without
            // throwing.
            if (go == null)
            {
                Debug.LogError("=======>>>>>>SetLabelText : null gameObject!");
                return;
            }
            UILabel label = go.GetComponent<UILabel>();
            if (label == null)
            {
                Debug.LogError("========>>>>>>SetLabelText : gameObject haven't got component 'UILabel'! ");
                return;
            }
            label.text = msg;
        }

        public static object[] CallLuaMethod(string module,string func,params object[] args)
        {
            if(LuaClient.Instance == null)
            {
                return null;
            }
            LuaState lua = LuaClient.Instance.Lua;
            LuaFunction luaFunc = null;
            // With a module the lookup name is "module.func", so ("ui", "Open") looks up
            // "ui.Open"; an empty or null module uses func alone.
            if (string.IsNullOrEmpty(module))
            {
                luaFunc = lua.GetFunction(func, true);
            }
            else
            {
                luaFunc = lua.GetFunction(module+"."+func, true);
            }
            if (luaFunc != null)
            {
                // Returns the Lua results; null comes back both when LuaClient is missing and when
                // the function is not found, so callers must handle null.
                return luaFunc.LazyCall(args);
            }
            return null;
        }
        #region FenreVio
        public static void LoadScene(string name,bool isCombine,int maxVertexNum,LuaFunction cb)
        {
            GameSceneManager.instance.LoadScene(name,isCombine,maxVertexNum,cb);
        }

        public static void SetSceneQuality(int lv)
        {
            GameSceneManager.instance.SetSceneQuality(lv);
        }

        public static void ClearScene()
        {
            GameSceneManager.instance.ClearScene();
        }
        public static void ClearMemory()
        {
            // Caches and pools are released first so their references are dropped before
            // GC.Collect and UnloadUnusedAssets, letting those two calls reclaim what the caches
            // held.
            Singleton<ResourcesCacheHandler>.instance.ClearCache(false);
            Singleton<ObjPoolGCHolder>.instance.GC();
            RenderEffectSystem.materialPool.ReleaseCache();
            GameObjectPool.Instance.ReleasePool();
            GC.Collect();
            Resources.UnloadUnusedAssets();
        }

        public static Vector3 GetDestPos(Vector3 from, float angle, float distance)
        {
            return CGame3DUtility.GetDestPos(from,angle,distance);
        }

        public static int AddTimer(float length)
        {
            // Allocates a timer id, then initialises the timer stored under that id in
            // DelayAddDictionary; the indexer throws if no entry was created for it. The id is
            // what AddTimerEvent and RemoveTimer take.
            int id = FenreVio.AnimTimer.CGameTimerManager.Instance.AllocTimer();
            FenreVio.AnimTimer.CGameTimerManager.Instance.DelayAddDictionary[id].Init(length,null,1f,false);
            return id;
        }

        public static void RemoveTimer(int id)
        {
            FenreVio.AnimTimer.CGameTimerManager.Instance.StopTimer(id);
        }

        public static void AddTimerEvent(int timerID,float time,LuaFunction onTime,LuaFunction onKill, LuaTable skillTab)
        {
            FenreVio.AnimTimer.CGameTimer timer;
            // The timer is looked up in GlobalTimerDictionary first, then in DelayAddDictionary;
            // an id found in neither makes the call return silently without adding an event.
            bool globalBool = FenreVio.AnimTimer.CGameTimerManager.Instance.GlobalTimerDictionary.ContainsKey(timerID);
            if(globalBool)
            {
                timer = FenreVio.AnimTimer.CGameTimerManager.Instance.GlobalTimerDictionary[timerID];
            }
            else
            {
                bool delayBool = FenreVio.AnimTimer.CGameTimerManager.Instance.DelayAddDictionary.ContainsKey(timerID);
                if(!delayBool)
                {
                    return;
                }
                timer = FenreVio.AnimTimer.CGameTimerManager.Instance.DelayAddDictionary[timerID];
            }
            // The event comes from TimerEventPool and wraps both Lua callbacks, the table and the
            // trigger time.
            LuaSkillTimerEvent ev = TimerEventPool.Instance.GetLuaSkillTimerEvent(onTime,onKill,skillTab,time);
            timer.AddEvent(ev);
        }
        #endregion
        public static void CloseNetWork()
        {
            NetwokManager.Instance.Close();
        }

        public static int Bit_and(int a,int b)
        {
            return (a & b);
        }

        public static int Bit_or(int a,int b)
        {
            return (a | b);
        }

        public static int Bit_xor(int a, int b)
        {
            return (a ^ b);
        }

        public static int Bit_not(int a)
        {
            return (~a);
        }

        public static int Bit_setFlag(int mask,int pos,bool flag)
        {
            // Builds a one-bit mask at pos: pos 3 gives 8. With flag true, mask 1 becomes 9; with
            // flag false, 9 becomes 1 because the inverted mask clears only that bit.
            int tmp = 0x1 << pos;
            if(flag)
            {
                return (mask | tmp);
            }
            tmp = ~tmp;
            return (mask & tmp);
        }

        public static bool Bit_getFlag(int mask,int pos)
        {
            // Testing with > 0 means pos 31 always reports false, since the sign bit makes the AND
            // result negative.
            return ((mask & (0x1 << pos)) > 0);
        }

        public static int Bit_lshift(int mask,int bit)
        {
            // C# uses only the low five bits of the shift count, so shifting by 32 leaves mask
            // unchanged.
            return (mask << bit);
        }

        public static int Bit_rshift(int mask, int bit)
        {
            // Arithmetic shift keeps the sign: -8 shifted by 1 gives -4.
            return (mask >> bit);
        }

        public static void CalculateExpressionPos(GameObject go,string text,bool isSys)
        {
            // Reuses the UIChatFormat already on go or adds one. text is passed by ref to a local
            // copy, so any change the component makes does not reach the caller.
            UIChatFormat comp = go.GetComponent<UIChatFormat>();
            if(comp == null)
            {
                comp = go.AddComponent<UIChatFormat>();
            }
            comp.CalculateExpressionPos(ref text,isSys);
        }

        public static void CalculateLabel(GameObject go,string text,bool isSys)
        {
            UIChatFormat comp = go.GetComponent<UIChatFormat>();
            if(comp == null)
            {
                comp = go.AddComponent<UIChatFormat>();
            }
            comp.CalculateLabel(ref text,isSys);
        }

        public static void SetMainCameraParam(float offsetX,float offsetZ,float rotationY)
        {
            CMainCamera mainCam = GameEngine.Instance.mainCamera;
            if(mainCam != null)
            {
                // Only the X and Z base offsets change; the Y offset keeps its current value.
                mainCam.baseOffset.x = offsetX;
                mainCam.baseOffset.z = offsetZ;

                Camera c = mainCam.GetComponent<Camera>();
                Transform trans = c.transform;
                // Replaces just the yaw, keeping the camera's X and Z rotation; the mini-map
                // camera below gets the same yaw.
                Vector3 rota = trans.rotation.eulerAngles;
                rota.y = rotationY;
                trans.rotation = Quaternion.Euler(rota);
            }
            CMiniMapCamera miniCam = CMiniMapCamera.instance;
            if(miniCam != null)
            {
                Camera c = miniCam.GetComponent<Camera>();
                Transform t = c.transform;
                Vector3 rota = t.rotation.eulerAngles;
                rota.y = rotationY;
                t.rotation = Quaternion.Euler(rota);
            }
        }

        public static string StripSymbols(string text)
        {
            return NGUIText.StripSymbols(text);
        }
        public static Vector2 CalculatePrintedSize(string text,Font font,int fontSize)
        {
            // Sets NGUIText's static font and size before measuring; these values stay set after
            // the call and affect later NGUIText use.
            NGUIText.dynamicFont = font;
            NGUIText.fontSize = fontSize;
            return NGUIText.CalculatePrintedSize(text);
        }

        public static Vector4 CalculateRelativeWidgetBounds(Transform trans)
        {
            // Bounds are relative to trans itself; size goes into x and y, centre into z and w.
            Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(trans, trans, false, true);
            return new Vector4(bound.size.x,bound.size.y,bound.center.x,bound.center.y);
        }

        public static Vector2 GetUiWidgetCenterPosition(Transform trans)
        {
            if(trans == null)
            {
                // A null transform gives the zero vector instead of throwing.
                return Vector2.zero;
            }
            Bounds bound = NGUIMath.CalculateAbsoluteWidgetBounds(trans);
            Camera cam = NGUITools.FindCameraForLayer(trans.gameObject.layer);
            // The screen point is a Vector3; converting it to Vector2 drops the depth component.
            return cam.WorldToScreenPoint(bound.center);
        }

        public static void ResetAllUIAnimations(GameObject go)
        {
            List<UITweener> tweeners = new List<UITweener>();
            // Collects tweeners on go only, not on its children.
            go.GetComponents<UITweener>(tweeners);
            foreach (UITweener tweener in tweeners)
            {
                tweener.enabled = true;
                // PlayForward runs before ResetToBeginning so the tween faces forward when reset,
                // and the second PlayForward starts it again from the beginning.
                tweener.PlayForward();
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }

        #region Entity&EntityManager Extend Methods

        /// <summary>
        /// Reused buffer for GetVisibleRoleIds; it is cleared after each copy so every call starts
        /// empty.
        /// </summary>
        private static readonly List<double> _visibleRoleIds = new List<double>();
	    public static VisiableEntiyListVisiter GetVisiableEntity()
        {
            return C3DSceneGrid.instance.visiter;
        }

        public static double[] GetVisibleRoleIds()
        {
            foreach(SceneNodeComponent node in C3DSceneGrid.instance.m_activeSceneNodeList)
            {
                Entity entity = node.owner;
                // Skips entities that are not ready or are not characters; the rest are kept only
                // if inside the main camera's view.
                if(!entity.isReady || !entity.isChar()) continue;

                if(CheckInMainCamSight(entity.Position))
                {
                    _visibleRoleIds.Add(entity.logicID4Lua);
                }
            }

            // Copies the ids to a new array before clearing, so the returned array is unaffected
            // by the next call.
            var idArr = _visibleRoleIds.ToArray();
            _visibleRoleIds.Clear();
            return idArr;
        }

        public static void EnableAOIDebugGrid(bool enable)
        {
            C3DSceneGrid.instance.EnableDebug(enable);
        }

        public static void EnableAOI(bool enable)
        {
            C3DSceneGrid.instance.enable = enable;
        }

        #endregion

        public static void RegisterServerTime(double serverTime)
        {
            CTimeManager.Instance.SetServerTime(serverTime);
        }

        public static double GetTotleSecondsFromeTime(double t)
        {
            return CTimeManager.Instance.GetTotleSecondsFromTime(t);
        }

        //Resource staff ...

        public static void RegAsyncGameObjectWaiter(string waiterName, string callbackName)
        {
            ResourcesWaiterHolder.RegGameObjectWaiter(waiterName, callbackName);
        }

	    public static bool AsyncCreateGameObject(string waiterName, string path, int key)
        {
            // Always requests normal load priority; the key is passed through to the waiter
            // registered under waiterName.
            return ResourcesWaiterHolder.CreateGameObject(waiterName, path, key, LoadPriority.eNormal);
        }

        public static void RecycleGameObject(GameObject go)
        {
            // A null object is ignored rather than passed to the pool.
            if(go != null)
            {
                GameObjectPool.Instance.Recycle(go);
            }
        }

        public static bool IsPositionVisable(Vector3 pos)
        {
            return C3DSceneGrid.instance.IsPositionVisable(pos);
        }

        public static bool isChar(int ot)
        {
            // The int is cast straight to ObjectType; values outside the enum are passed on
            // unchanged.
            return Entity.isChar((ObjectType)ot);
        }

        public static bool isObj(int ot)
        {
            return Entity.isObj((ObjectType)ot);
        }

        public static bool isPickup(int ot)
        {
            return Entity.isPickup((ObjectType)ot);
        }

        public static bool isBuild(int ot)
        {
            return Entity.isBuild((ObjectType)ot);
        }

        public static bool isUIModel(int ot)
        {
            return Entity.isUIModel((ObjectType)ot);
        }

        public static bool isBinder(int ot)
        {
            return Entity.isBinder((ObjectType)ot);
        }

        public static bool isVehicle(int ot)
        {
            return Entity.isVehicle((ObjectType)ot);
        }

        /************************ Affector *****************************/

        public static int PlayAlpha(Entity entity, float fadeinSecond, float toAlpha, bool restore, bool includeBinders = false)
        {
            // Returns an affector id that StopAffector takes.
            return AffectorManager.instance.PlayAlpha(entity, fadeinSecond, toAlpha, restore, includeBinders);
        }

        public static int PlayAlpha(Entity entity, float fadeinPercent, float fadeoutPercent, float duration, float toAlpha, bool includeBinders = false)
        {
            return AffectorManager.instance.PlayAlpha(entity, fadeinPercent, fadeoutPercent, duration, toAlpha, includeBinders);
        }

        public static void StopAffector(int id)
        {
            AffectorManager.instance.StopAffect(id);
        }

        public static void ResDebugLog(string fileName = null)
        {
            var poolSize = ResourcesManager.Instance.DebugInfo(false);
            var animClipSize = AnimationClipCache.DebugInfo(false);
            var gameobjSize = GameObjectPool.Instance.DebugInfo(false);
            var cacheHanlderSize = ResourcesCacheHandler.instance.DebugInfo(false);

            // The log lists pool, GameObject pool, animation clip and cache handler info, in an
            // order different from the one they are fetched in.
            string info = string.Format("resLog \n{0}\n{1}\n{2}\n{3}\n", poolSize, gameobjSize, animClipSize, cacheHanlderSize);

            // Writes under the current working directory; without a name the file is named after
            // the frame count, so frame 1200 gives "resLog_1200.log", and FileMode.Create
            // overwrites any file with that name.
            var path = Path.Combine(Environment.CurrentDirectory, fileName == null ? string.Format("resLog_{0}.log", Time.frameCount) : fileName);
            FileStream logFile = new FileStream(path, FileMode.Create, FileAccess.Write);
            // Disposing the writer also closes logFile, so the Close call after it has nothing
            // left to release.
            using (StreamWriter writer = new StreamWriter(logFile))
            {
                writer.WriteLine(info);
            }
            logFile.Close();
        }
        
        public static void BeginLuaProfiler()
        {
            LuaFunction func = LuaClient.Instance.Lua.GetFunction("BeginLuaProfiler",true);
            if (func != null)
            {
                // Switches the Lua package root to PckToLuaDir for the call, then sets it to
                // PckLuaDir afterwards regardless of its earlier value.
                LuaFileUtils.pckLuaRoot = LuaConst.PckToLuaDir;
                func.Call();
                LuaFileUtils.pckLuaRoot = LuaConst.PckLuaDir;
            }
        }

        private static Camera _mainCam = null;
	    public static Camera GetMainCam()
        {
            // Unity's == null is also true for a destroyed camera, so Camera.main is fetched again
            // after the cached one is destroyed.
            if(_mainCam == null)
            {
                _mainCam = Camera.main;
            }
            return _mainCam;
        }

        public static bool CheckInMainCamSight(Vector3 pos)
        {
            var viewPos = GetMainCam().WorldToViewportPoint(pos);
            // Viewport bounds are exclusive: (0.5, 0.5) is inside, while a point exactly on an
            // edge such as x = 0 counts as outside.
            return viewPos.x > 0f  && viewPos.x < 1f && viewPos.y > 0f && viewPos.y < 1f;
        }

        public static void SyncGameObjectPos(GameObject go1, GameObject go2)
        {
            go1.transform.position = go2.transform.position;
        }

        public static float GetGameObjectSqrDistance(GameObject go1, GameObject go2)
        {
            // A null argument gives 0, the same value as two objects at the same position.
            if(go1 == null || go2 == null) return 0f;

            return Vector3.SqrMagnitude(go1.transform.position - go2.transform.position);
        }

        public static float GetEntitySqrDistance(Entity entity1, Entity entity2)
        {
            // Returns squared distance, skipping the square root; compare it with a squared
            // threshold, for example 25 for a range of 5.
            return Vector3.SqrMagnitude(entity1.Position - entity2.Position);
        }

        public static bool IsEntityWithGameObject(Entity entity)
        {
            return entity.gameObject != null;
        }

        public static void EnableAssetsCollection()
        {
            CGame.Instance.abLoader.EnableAssetsCollection();
        }
        
        public static void DisableAssetsCollection()
        {
            CGame.Instance.abLoader.DisableAssetsCollection();
        }
        
        //get recent assets names
        public static string[] TakeRecentAssetNames()
        {
            return CGame.Instance.abLoader.TakeRecentAssetNames();
        }

        public static int GetProgramVersion()
        {
            return ProgramUpdate.GetProgramCurrentVersion();
        }

        public static string GetResBaseVer()
        {
            return ResourceUpdate.LoadResBaseVersion().ToString();
        }

        public static void SetBloodHarmonyColor(float r, float g, float b, float a)
        {
            // Inputs are in the 0 to 255 range and divided as floats, so 255 maps to 1 and 128 to
            // about 0.5.
            Color color = new Color(r / 255, g / 255, b / 255, a / 255);
            // Finds a root object named "artroot" with a child named "blood"; if either is missing
            // the call does nothing.
            GameObject go = GameObject.Find("artroot/blood");
            if (go == null)
            {
                return;
            }
            Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                // Changes the shared material, so every renderer using it is recoloured, not just
                // those under "blood".
                renderers[i].sharedMaterial.color = color;
            }
        }

        public static void WriteFile(string path, byte[] bytes)
        {
            FileInfo info = new FileInfo(path);
            // An existing file is left untouched and the bytes are not written; otherwise the file
            // is created, which needs its directory to exist.
            if (info.Exists)
            {
                return;
            }
            Stream stream = info.Create();
            stream.Write(bytes, 0, bytes.Length);
            stream.Close();
            stream.Dispose();
        }
    }
}
