/*
 * Names two pulse kinds, heart and breath, as a public serializable enum.
 */
using UnityEngine;
using System;

[Serializable]
public enum PulseType {PulseHeart, PulseBreath}
