/*
 * Lists six style states in order from Empty to Dead; an unset field defaults to Empty.
 */
using UnityEngine;
using System;

[Serializable]
public enum StyleStates {Empty, Single, Fused, Massive, Supermassive, Dead}
