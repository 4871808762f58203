/*
 * Keeps a TextMesh reference; its Update and Main methods are empty.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;
[System.SerializableAttribute()]
public class TextButton : MonoBehaviour
{
    public TextMesh myText;
    public virtual void Update()
    {
    }
    public virtual void Main()
    {
    }
}
