/*
 * Names four targets that setBm receives alongside a method name.
 */
using UnityEngine;

[System.Serializable]
public enum EnBtnTarget{Manager, MainPanel, Other, Self}
