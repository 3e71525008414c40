/*
 * Static helpers for parenting, instantiation, rotation and BtnMng setup, most with an overload
 * that works on a List<MyObjDataType>. In the list form the newest entry sits at the end. addMODT
 * appends an entry and instantiates its prefab, and the list overloads of setParrent and setBm
 * then act on getListLast, so they must follow the addMODT they belong to.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MySystem
{
    public class MyClass : MonoBehaviour
    {
        /// <summary>
        /// Parent is set before local scale and position, so both are taken relative to the new
        /// parent.
        /// </summary>
        public static void setParrent(ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos)
        {
            //親子関係
            goChild.transform.parent = goParrent.transform;
            //大きさ補正
            goChild.transform.localScale = v3Scale;
            //場所
            goChild.transform.localPosition = v3Pos;
        }
        /// <summary>
        /// Acts only on the last list entry.
        /// </summary>
        public static void setParrent(ref List<MyObjDataType> listMODT, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos)
        {
            MyObjDataType tmpMODT = getListLast(ref listMODT);
            //親子関係
            tmpMODT.goObj.transform.parent = goParrent.transform;
            //大きさ補正
            tmpMODT.goObj.transform.localScale = v3Scale;
            //場所
            tmpMODT.goObj.transform.localPosition = v3Pos;
        }
        /// <summary>
        /// Scale (1,1,1) and position (0,0,0), as the four-argument calls pass them.
        /// </summary>
        public static void setParrent(ref GameObject goChild, ref GameObject goParrent)
        {
            setParrent(ref goChild, ref goParrent, new Vector3(1, 1, 1), new Vector3(0, 0, 0));
        }
        public static void setParrent(ref List<MyObjDataType> listMODT, ref GameObject goParrent)
        {
            setParrent(ref listMODT, ref goParrent, new Vector3(1, 1, 1), new Vector3(0, 0, 0));
        }
        public static GameObject setInstantiate(ref GameObject goPrefab)
        {
            return Instantiate(goPrefab) as GameObject;
        }
        /// <summary>
        /// The path is relative to a Resources folder; a path that loads nothing makes Instantiate
        /// throw.
        /// </summary>
        public static GameObject setInstantiate(string strPrefabPath)
        {
            return Instantiate(Resources.Load(strPrefabPath)) as GameObject;
        }
        /// <summary>
        /// A null strFuncName leaves the button unchanged, and a null strArrArg keeps its current
        /// arguments, while target and bWait are always overwritten. Defaults send to the MainPanel
        /// object without delay.
        /// </summary>
        public static void setBm(ref GameObject goTarget, string strFuncName, EnBtnTarget BtnTarget = EnBtnTarget.MainPanel, string[] strArrArg = null, bool bWait = false)
        {
            if (strFuncName == null)
                return;
            BtnMng tmpBm = goTarget.GetComponent<BtnMng>();
            tmpBm.strFuncName = strFuncName;
            tmpBm.BtnTarget = BtnTarget;
            if (strArrArg != null)
                tmpBm.strArrArg = strArrArg;
            tmpBm.bWait = bWait;
        }
        public static void setBm(ref List<MyObjDataType> refListMODT, string strFuncName, EnBtnTarget BtnTarget = EnBtnTarget.MainPanel, string[] strArrArg = null, bool bWait = false)
        {
            if (strFuncName == null)
                return;
            MyObjDataType tmpMODT = getListLast(ref refListMODT);
            BtnMng tmpBm = tmpMODT.goObj.GetComponent<BtnMng>();
            tmpBm.strFuncName = strFuncName;
            tmpBm.BtnTarget = BtnTarget;
            if (strArrArg != null)
                tmpBm.strArrArg = strArrArg;
            tmpBm.bWait = bWait;
        }
        /// <summary>
        /// Destroys every object carrying the tag; Unity carries out Destroy at the end of the
        /// frame.
        /// </summary>
        public static void setDestroyTargetTag(string strArg)
        {
            foreach (GameObject goTarget in GameObject.FindGameObjectsWithTag(strArg))
            {
                Destroy(goTarget);
            }
        }
        public static void addMODT(ref List<MyObjDataType> refListMODT, string strObjName, string strPrefabPath, bool bBc = false, bool bBm = false, bool bUis = false, bool bTwp = false, bool bTwa = false)
        {
            refListMODT.Add(new MyObjDataType());
            MyObjDataType tmpMODT = getListLast(ref refListMODT);
            tmpMODT.strObjName = strObjName;
            tmpMODT.goObj = Instantiate(Resources.Load(strPrefabPath)) as GameObject;
            // Each flag fetches one component into the entry; unset flags leave that field at its
            // default.
            if (bBc)
                tmpMODT.bcObj = tmpMODT.goObj.GetComponent<BoxCollider>();
            if (bBm)
                tmpMODT.bmObj = tmpMODT.goObj.GetComponent<BtnMng>();
            if (bUis)
                tmpMODT.uisObj = tmpMODT.goObj.GetComponent<UISprite>();
            if (bTwp)
                tmpMODT.twpObj = tmpMODT.goObj.GetComponent<TweenPosition>();
            if (bTwa)
                tmpMODT.twaObj = tmpMODT.goObj.GetComponent<TweenAlpha>();
            // The filled entry is stored back into the last slot, so the list holds the assigned
            // fields even if getListLast returned a copy.
            refListMODT[refListMODT.Count - 1] = tmpMODT;
        }
        /// <summary>
        /// Linear search that returns the first matching index; 9999 means not found and must be
        /// checked before indexing the list.
        /// </summary>
        public static int getMODTTargetNum(ref List<MyObjDataType> refListMODT, string strObjName)
        {
            for (int i = 0; i < refListMODT.Count; i++)
            {
                if (refListMODT[i].strObjName == strObjName)
                    return i;
            }
            return 9999;
        }
        public static void setLocalRotate(ref GameObject goObj, Vector3 v3Rotate)
        {
            // Euler angles in degrees, relative to the parent.
            goObj.transform.localRotation = Quaternion.Euler(v3Rotate);
        }

        public static MyObjDataType getListLast(ref List<MyObjDataType> refListMODT)
        {
            int iCount = refListMODT.Count;
            // An empty list gives index -1 and throws ArgumentOutOfRangeException.
            return refListMODT[iCount - 1];
        }
    }
}
