/*
 * Declares two public enums, one for playback setting and one for combining multiple alerts.
 */
using UnityEngine;
using System;

[Serializable]
public enum PlaybackType {Repeat, Cycle, Off}

[Serializable]
public enum MultiAlertStyle {Sequential, Stacked}
