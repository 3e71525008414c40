/*
 * Manages the item bar, a fixed row of slots that each hold an item name, an icon object, a
 * selection flag and a selection background. Awake finds the manager components, sets five icon
 * positions and creates one selection background per slot under gcGameMng.goPanel6. The other
 * methods scan the slots for a name or for a free slot and return 9999 when nothing matches.
 * setItemCost empties a slot, and memRelease drops the whole array.
 */
using UnityEngine;

public class ItemCtrl : MonoBehaviour {
	
	//外部スクリプト取得用
	private GameObject	goMng;
	private AppMng		gcAppMng;
	private PPMng		gcPPMng;
	private AdsMng		gcAdsMng;
	private GameMng     gcGameMng;
	private TalkCtrl    gcTalk;
	private ViewCtrl    gcView;
	private ZmCtrl 		gcZm;
	
	//Itemアイコン表示座標配列
	public IIDataType[]	SArr_IIDataType;
	
	
	void Awake () {
		//----------------------------------------------------
		//外部スクリプトの取得
		//----------------------------------------------------
		goMng = GameObject.FindGameObjectWithTag("Manager") ;
		gcAppMng = goMng.GetComponent<AppMng>();
		
		gcPPMng = goMng.GetComponent<PPMng>();
		gcAdsMng = goMng.GetComponent<AdsMng>();
		
        gcGameMng = GetComponent<GameMng>();
		gcTalk = GetComponent<TalkCtrl>();
		gcView = GetComponent<ViewCtrl>();
		gcZm = GetComponent<ZmCtrl>();
		
		//----------------------------------------------------
		//画像表示座標をセットする
		//----------------------------------------------------
		SArr_IIDataType = new IIDataType[gcGameMng.iMaxItemNum] ;
        SArr_IIDataType[0].v3IIPos = new Vector3(-246, 3, 0);
        SArr_IIDataType[1].v3IIPos = new Vector3(-124, 3, 0);
        SArr_IIDataType[2].v3IIPos = new Vector3(-3, 3, 0);
        SArr_IIDataType[3].v3IIPos = new Vector3(118, 3, 0);
        SArr_IIDataType[4].v3IIPos = new Vector3(240, 3, 0);
		for(int i=0; i < gcGameMng.iMaxItemNum; i++){
			SArr_IIDataType[i].goIIChoiceBg = MySystem.MyClass.setInstantiate(gcGameMng.strPrefabPathCommon + "Common/IIChoiceBg");
			MySystem.MyClass.setParrent(ref SArr_IIDataType[i].goIIChoiceBg, ref gcGameMng.goPanel6, new Vector3(1, 1, 1), SArr_IIDataType[i].v3IIPos);
		}
    }	
	
	public int getItemChoiceNum(){
		int iNum = 0;
		for(int i=0; i < gcGameMng.iMaxItemNum; i++){
			if(SArr_IIDataType[i].bChoice){
				iNum ++;
			}
		}
		return iNum;
	}
	
	/// <summary>
	/// Returns the 0-based index of the first slot with no item name, or 9999 when every slot is
	/// filled.
	/// </summary>
	public int getItemNo(){
		for(int i=0; i < gcGameMng.iMaxItemNum; i++){
			if(SArr_IIDataType[i].strItemName == null ||
			   SArr_IIDataType[i].strItemName == string.Empty ){
				return i;
			}
		}
		return 9999;
	}
	
	/// <summary>
	/// iNo is 1-based; for example, iNo=1 takes slot 0's position at x=-246.
	/// </summary>
	public void setItemIconPos(ref GameObject goTarget, int iNo){
		goTarget.transform.localPosition = SArr_IIDataType[iNo-1].v3IIPos;
		goTarget.transform.localScale = new Vector3(1, 1, 1);
	}
	
	public bool chkTargetItemGet(string strTargetItemName){
		for(int i=0; i < gcGameMng.iMaxItemNum; i++){
			if(SArr_IIDataType[i].strItemName == strTargetItemName){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The result comes from the first slot holding the name, and it is false when no slot holds
	/// it.
	/// </summary>
	public bool chkTargetItemChoice(string strTargetItemName){
		for(int i = 0; i < SArr_IIDataType.Length; i++){
			if(SArr_IIDataType[i].strItemName == strTargetItemName){
				if(SArr_IIDataType[i].bChoice){
					return true;
				}else{
					return false;
				}
			}
		}
		return false;
	}
	
	public int getTargetItemNo(string strItemName){
		for(int i = 0; i < SArr_IIDataType.Length; i++){
			if(SArr_IIDataType[i].strItemName == strItemName){
				return i;
			}
		}
		return 9999;
	}
	
	/// <summary>
	/// The name must be held by some slot; otherwise getTargetItemNo returns 9999, which is outside
	/// the array here.
	/// </summary>
	public void setItemCost(string strItemName){
		int iTmpNo = getTargetItemNo(strItemName);
		
		Destroy(SArr_IIDataType[iTmpNo].goIIObj);
		SArr_IIDataType[iTmpNo].strItemName = null;
		SArr_IIDataType[iTmpNo].bChoice = false;
		SArr_IIDataType[iTmpNo].goIIObj = null;
		SArr_IIDataType[iTmpNo].goIIChoiceBg.SetActive(false);
		//メモリ解放	
  	  	Resources.UnloadUnusedAssets();
	}
	
	
	/// <summary>
	/// After this the slot array is null, so it must be the last call that touches the slots.
	/// </summary>
	public void memRelease(){
		//Item
		SArr_IIDataType = null;
	}
}
