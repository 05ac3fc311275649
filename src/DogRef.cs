/*
 * Shared texture cache keyed by id for skin, alpha and eye textures; Awake sets the singleton and
 * empties all three, and DogSkin fills them.
 */
using UnityEngine;
using System.Collections.Generic;

public class DogRef : MonoBehaviour
{
    public static DogRef i;

    public Dictionary<string, Texture2D> dkinTts;

    public Dictionary<string, Texture2D> dkinATts;

    public Dictionary<string, Texture2D> dEyeTts;

    public void Awake()
    {
        i = this;
        dkinTts = new Dictionary<string, Texture2D>();
        dkinATts = new Dictionary<string, Texture2D>();
        dEyeTts = new Dictionary<string, Texture2D>();
    }

}
