/*
 * Stores player progress in PlayerPrefs and mirrors each value into the public fields of the
 * AppMng on the same object. Each int setter writes its key, updates the mirror and calls Save,
 * and each getter reads its key with a default of 0. Gallery unlocks are one comma-separated
 * string of "0" and "1" kept in step with AppMng.strArrGalleryState.
 */
using UnityEngine;

public class PPMng : MonoBehaviour
{
    AppMng gcAppMng;

    void Awake()
    {
        // Taken from this object, so PPMng must share its object with AppMng, and Awake must run
        // before any other call here.
        gcAppMng = gameObject.GetComponent<AppMng>();
    }
    // ギャラリー解放状態
    public void initPPGalleryState()
    {
        string tmp = string.Empty;
        for (int i = 0; i < gcAppMng.strArrGalleryState.Length; i++)
        {
            if (i == 0)
                tmp += "0";
            else
                tmp += ",0";
            gcAppMng.strArrGalleryState[i] = "0";
        }
        PlayerPrefs.SetString("GalleryState", tmp);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 0 resets everything; n marks slot n-1, so 2 on "0,0,0" saves "0,1,0". n must lie between 1
    /// and the array length.
    /// </summary>
    public void setPPGalleryState(int iGalleryNo = 0)
    {
        if (! PlayerPrefs.HasKey("GalleryState"))
            initPPGalleryState();
        // ギャラリー状態のリセット
        if (iGalleryNo == 0)
        {
            initPPGalleryState();
        }
        // ギャラリー解放の記録
        else
        {
            gcAppMng.strArrGalleryState[iGalleryNo - 1] = "1";
            PlayerPrefs.SetString("GalleryState", string.Join(",", gcAppMng.strArrGalleryState));
            PlayerPrefs.Save();
        }
    }
    public void getPPGalleryState()
    {
        if (! PlayerPrefs.HasKey("GalleryState"))
            initPPGalleryState();
        char[] del = { ',' };
        // Replaces the array with the saved string split at commas, so its length follows that
        // string; an empty stored string yields one empty element.
        gcAppMng.strArrGalleryState = PlayerPrefs.GetString("GalleryState").Split(del);
    }
    // クリアステージ
    public void setPPClearStgNum(int iStgNo)
    {
        PlayerPrefs.SetInt("ClearStgNum", iStgNo);
        gcAppMng.iPPClearStgNum = iStgNo;
        PlayerPrefs.Save();
    }
    public void getPPClearStgNum()
    {
        // 0 when never saved, which chkStgNo reads as nothing cleared and turns into stage 1.
        gcAppMng.iPPClearStgNum = PlayerPrefs.GetInt("ClearStgNum", 0);
    }
    // プレイ途中のステージ
    public void setPPPlayingStgNum(int iStgNo)
    {
        PlayerPrefs.SetInt("PlayingStgNum", iStgNo);
        gcAppMng.iPPPlayingStgNum = iStgNo;
        PlayerPrefs.Save();
    }
    public void setPPPlayingRoomAndViewNum(int iRoomNo, int iViewNo)
    {
        // Both keys are written before a single Save.
        PlayerPrefs.SetInt("PlayingRoomNum", iRoomNo);
        gcAppMng.iPPPlayingRoomNum = iRoomNo;
        PlayerPrefs.SetInt("PlayingViewNum", iViewNo);
        gcAppMng.iPPPlayingViewNum = iViewNo;
        PlayerPrefs.Save();
    }
    public void getPPPlayingRoomAndViewNum()
    {
        gcAppMng.iPPPlayingRoomNum = PlayerPrefs.GetInt("PlayingRoomNum", 0);
        gcAppMng.iPPPlayingViewNum = PlayerPrefs.GetInt("PlayingViewNum", 0);
    }
    public void getPPPlayingStgNum()
    {
        gcAppMng.iPPPlayingStgNum = PlayerPrefs.GetInt("PlayingStgNum", 0);
    }
    public void setPPPlayingRoomNum(int iRoomNo)
    {
        PlayerPrefs.SetInt("PlayingRoomNum", iRoomNo);
        gcAppMng.iPPPlayingRoomNum = iRoomNo;
        PlayerPrefs.Save();
    }
    public void getPPPlayingRoomNum()
    {
        gcAppMng.iPPPlayingRoomNum = PlayerPrefs.GetInt("PlayingRoomNum", 0);
    }
    public void setPPPlayingViewNum(int iViewNo)
    {
        PlayerPrefs.SetInt("PlayingViewNum", iViewNo);
        gcAppMng.iPPPlayingViewNum = iViewNo;
        PlayerPrefs.Save();
    }
    public void getPPPlayingViewNum()
    {
        gcAppMng.iPPPlayingViewNum = PlayerPrefs.GetInt("PlayingViewNum", 0);
    }
    // エンディングの達成状況
    public void setPPNormalEnd(int iNo)
    {
        PlayerPrefs.SetInt("NormalEnd", iNo);
        gcAppMng.iPPNormalEnd = iNo;
        PlayerPrefs.Save();
    }
    public void getPPNormalEnd()
    {
        gcAppMng.iPPNormalEnd = PlayerPrefs.GetInt("NormalEnd", 0);
    }
    public void setPPTrueEnd(int iNo)
    {
        PlayerPrefs.SetInt("TrueEnd", iNo);
        gcAppMng.iPPTrueEnd = iNo;
        PlayerPrefs.Save();
    }
    public void getPPTrueEnd()
    {
        gcAppMng.iPPTrueEnd = PlayerPrefs.GetInt("TrueEnd", 0);
    }
    public void setPPHappyEnd(int iNo)
    {
        PlayerPrefs.SetInt("HappyEnd", iNo);
        gcAppMng.iPPHappyEnd = iNo;
        PlayerPrefs.Save();
    }
    public void getPPHappyEnd()
    {
        gcAppMng.iPPHappyEnd = PlayerPrefs.GetInt("HappyEnd", 0);
    }
}
