/*
 * Groups one scene object's handles (object, collider, BtnMng, sprite, position and alpha tweens)
 * so helpers can pass them in lists.
 */
using UnityEngine;

public struct MyObjDataType
{
	//オブジェクト基本操作用（Sprite以外で使用する）
	public string			strObjName;
	public GameObject		goObj;
	public BoxCollider		bcObj;
	public BtnMng			bmObj;

	//Sprite用
	public UISprite			uisObj;

	//Tween用（TweenPosition,TweenAlpha）
	public TweenPosition	twpObj;
	public TweenAlpha		twaObj;
}
