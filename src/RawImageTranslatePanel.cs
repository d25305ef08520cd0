/*
 * Serializable holder for an array of panel GameObjects, set in the Inspector.
 */
using System;
using UnityEngine;


[Serializable]
public class RawImageTranslatePanel
{
    public GameObject[] translated_Panels;
}
