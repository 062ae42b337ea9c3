using UnityEngine;
using System.Collections.Generic;
using LuaFramework;

namespace FenreVio
{
    //For Test Resource
    public class modelTest : MonoBehaviour
    {
        public C3DCharacter cc;
        public int curIdx = 0;

        public string pathToCreate;
        
        public List<string> pathList = new List<string>();

        Vector3 createPos = Vector3.zero;
        /// <summary>
        /// Ids for single spawns start here, rise by one per spawn and are reset by I.
        /// </summary>
        long id = 900001;
        void InitPath()
        {
            var it = EntityDisplayStaticManager.m_data.GetEnumerator();
            pathList.Clear();
            while (it.MoveNext())
            {
                pathList.Add(it.Current.Key);
            }
            it.Dispose();
            curIdx = 0;
            createPos = MainPlayerController.Instance.GetChar().Position;
            id = 900001;
            Util.EnableAOI(false);
        }
        void Update () 
        {
            if (Input.GetKeyDown(KeyCode.I))
            {
                InitPath();
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                curIdx = Mathf.Max(0, curIdx-1);
                string path = pathList[curIdx];
                create(path);
            }
            if (Input.GetKeyDown(KeyCode.P))
            {
                curIdx = Mathf.Min(pathList.Count-1, curIdx+1);
                string path = pathList[curIdx];
                create(path);
            }
            if (Input.GetKeyDown(KeyCode.K))
            {
                string path = pathList[curIdx];
                create(path);
            }
            if (Input.GetKeyDown(KeyCode.U))
            {
                string path = pathList[curIdx];
                EntiyDisplayStatic staticData = EntityDisplayStaticManager.Get(path);
                path += "\n";
                foreach (var r in staticData.m_renderSt)
                {
                    path = string.Format("{0}\t{1}\n\t\t{2}\n\t\t{3}\n",path, r.m_ownerName, r.m_meshPath, r.m_materialPath);
                }
                Debug.Log(path);
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                if (pathToCreate!= null)
                {                    
                    string path = string.Format("models/character/{0}", pathToCreate);
                    create(path);
                }
            }
            if (Input.GetKeyDown(KeyCode.J))
            {
                Vector3 ori = Vector3.zero;
                float xStride = 5;
                float yStride = 5;
                int xIdx = 0;
                int yIdx = 0;
                long cid = 6000;

                foreach(var path in pathList)
                {
                    // Ten models per row, 5 units apart: the entry at list position 22 lands at x
                    // 10, z 10. Grid ids start at 6000, and these models are not stored in cc, so
                    // later single spawns leave them in place.
                    Vector3 pos = ori + new Vector3(xIdx * xStride, 0, yIdx * yStride);

                    create(path, pos, cid);
                    cid++;
                    xIdx = (xIdx + 1) % 10;
                    if (xIdx == 0)
                        yIdx++;
                }
            }
        }
        void create(string path)
        {
            // Destroys the previously spawned character before creating the next, so only one
            // single-spawn model exists at a time.
            if (cc != null)
            {
                C3DObjectManager.Instance.DestoryObj(cc);
                cc = null;
            }
            cc = C3DObjectManager.Instance.CreateCharacter(id, 1, path,createPos);
            id++;
        }
        void create(string path, Vector3 pos, long cid)
        {
            C3DObjectManager.Instance.CreateCharacter(cid, 1, path, pos);
        }
    }
}
