/*
 * Defines an internal serializable enum with two modes, menu and game.
 */
using UnityEngine;
using System;

[Serializable]
internal enum ModeType {MenuMode, GameMode}
