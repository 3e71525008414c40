/*
 * Forwards a UI click with SendMessage, calling strFuncName with strArrArg as its single argument.
 * The receiver is looked up at click time by tag, by name or as this object itself. With bWait
 * set, the message goes out after fWaitSecond through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BtnMng : MonoBehaviour
{
    public bool bWait;
    public EnBtnTarget BtnTarget;
    public string strTOName;
    public string strFuncName;
    public string[] strArrArg = new string[0];

    GameObject goTarget;
    float fWaitSecond = 0.5f;
    // 個別操作
    void OnClick()
    {
        // 送信するメソッドが決まっていない場合は送信しない
        if (string.Empty == strFuncName)
            return;
        // 送信先オブジェクトの確定
        switch(BtnTarget)
        {
            case EnBtnTarget.Manager:   goTarget = GameObject.FindGameObjectWithTag("Manager"); break;
            case EnBtnTarget.MainPanel: goTarget = GameObject.FindGameObjectWithTag("MainPanel"); break;
            // GameObject.Find matches by name and skips inactive objects.
            case EnBtnTarget.Other:     goTarget = GameObject.Find(strTOName); break;
            case EnBtnTarget.Self:      goTarget = gameObject; break;
        }
        // ゲームオブジェクト（送信先）がnullだったら送信しない
        if (null == goTarget)
            return;
        // 条件を満たしたので送信するのだ
        if (bWait)
        {
            // 待ってあげる処理
            StartCoroutine("scOnClick");
        }
        else
        {
            // 待たない処理
            goTarget.SendMessage(strFuncName, strArrArg);
        }
    }
    /// <summary>
    /// Sends to the goTarget found at click time; another click during the wait replaces that field
    /// for this pending send as well.
    /// </summary>
    IEnumerator scOnClick()
    {
        yield return new WaitForSeconds (fWaitSecond);
        goTarget.SendMessage(strFuncName, strArrArg);
    }
}
