using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The main asset of assetbundles/CharacterElementDatabase.assetbundle: every element bundle of
/// every character.
/// </summary>
public class CharacterElementHolder : ScriptableObject
{
    public List<CharacterElement> content = new List<CharacterElement>();
}
