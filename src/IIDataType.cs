/*
 * Holds an item's name, choice flag, objects and position together.
 */
using UnityEngine;

public struct IIDataType
{
	public string		strItemName;
	public bool			bChoice;
	public GameObject	goIIObj;
	public GameObject	goIIChoiceBg;
	public Vector3		v3IIPos;
}
