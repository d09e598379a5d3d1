using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Builds a character's model from element bundles. initToUse reads the element database once;
/// a generator then holds one character and its dress config (category to element name, as
/// Utils.getDress gives it). Generate copies the character's base model and hangs a copy of each
/// dress piece under it, named after the piece; config entries without an element are skipped.
/// Dress pieces whose dress config has HasAnimation are reported by characterHasAniEvent (sender:
/// a List&lt;string&gt; of their ids), and pieces dropped since the last Generate by
/// characterUnLoadAniEvent.
/// </summary>
public class CharacterGenerator
{
    public const string baseName = "characterbase";

    public static bool ReadyToUse;

    private static bool isIniting;

    private static List<CharacterElement> ls_elements = new List<CharacterElement>();

    public event EventHandler characterHasAniEvent;
    public event EventHandler characterUnLoadAniEvent;
    public event EventHandler characterCompleteEvent;

    private string currentCharacter;
    private Dictionary<string, string> currentConfig = new Dictionary<string, string>();
    private List<string> ls_aniElements = new List<string>();

    /// <summary>
    /// Loads the database, then every element once; each load adds one to
    /// Utils.currentInitProgress, which the welcome loading screen waits for. Later calls do
    /// nothing.
    /// </summary>
    public static void initToUse()
    {
        if (ReadyToUse || isIniting)
        {
            return;
        }
        isIniting = true;
        GlobalController.instance.StartCoroutine(initDatabase());
    }

    static IEnumerator initDatabase()
    {
        WWW www = new WWW(Path.Combine(Utils.getPlatformPath("assetbundles"), "CharacterElementDatabase.assetbundle"));
        yield return www;
        AssetBundle bundle = www.assetBundle;
        CharacterElementHolder holder = bundle.mainAsset as CharacterElementHolder;
        ls_elements = new List<CharacterElement>(holder.content);
        bundle.Unload(false);
        www.Dispose();
        ReadyToUse = true;
        isIniting = false;
        Utils.currentInitProgress++;

        foreach (CharacterElement element in ls_elements)
        {
            yield return element.load();
            Utils.currentInitProgress++;
        }
    }

    public static CharacterGenerator getNewGenarator()
    {
        return new CharacterGenerator();
    }

    public static void CreateWithMyConfig(CharacterGenerator generator, string character, Dictionary<string, string> pairs)
    {
        generator.PrepareMyConfig(character, pairs);
    }

    public void PrepareMyConfig(string character, Dictionary<string, string> pairs)
    {
        currentCharacter = character;
        currentConfig = new Dictionary<string, string>(pairs);
    }

    public void ChangeMyElement(string category, string elementName)
    {
        currentConfig[category] = elementName;
    }

    /// <summary>
    /// Steps to the next or previous character in the database, wearing the first piece of each
    /// of its categories.
    /// </summary>
    public void ChangeCharacter(bool next)
    {
        List<string> characters = ls_elements.Select(item => item.characterName).Distinct().ToList();
        if (characters.Count == 0)
        {
            return;
        }
        int index = characters.IndexOf(currentCharacter);
        index = (index + (next ? 1 : -1) + characters.Count) % characters.Count;
        currentCharacter = characters[index];
        currentConfig.Clear();
        foreach (CharacterElement element in getPieces(currentCharacter))
        {
            string category = GameConfig.getCategoryById(element.name);
            if (!currentConfig.ContainsKey(category))
            {
                currentConfig[category] = element.name;
            }
        }
    }

    /// <summary>
    /// Steps the category to the next or previous piece of the current character.
    /// </summary>
    public void ChangeElement(string category, bool next)
    {
        List<string> names = getPieces(currentCharacter).Select(item => item.name).Where(item => GameConfig.getCategoryById(item) == category).ToList();
        if (names.Count == 0)
        {
            return;
        }
        string current;
        currentConfig.TryGetValue(category, out current);
        int index = names.IndexOf(current);
        index = (index + (next ? 1 : -1) + names.Count) % names.Count;
        currentConfig[category] = names[index];
    }

    /// <summary>
    /// True when every element of the current config is loaded; asks for the missing ones.
    /// </summary>
    public bool ConfigReady
    {
        get
        {
            if (!ReadyToUse)
            {
                return false;
            }
            bool ready = true;
            foreach (CharacterElement element in getCurrentElements().Values)
            {
                if (!element.IsLoaded)
                {
                    element.requestLoad();
                    ready = false;
                }
            }
            return ready;
        }
    }

    /// <summary>
    /// A new model: a copy of the base with a SkinnedMeshRenderer and an Animator, and the pieces.
    /// </summary>
    public GameObject Generate()
    {
        CharacterElement baseElement = getElement(baseName);
        GameObject root;
        if (baseElement != null && baseElement.Obj != null)
        {
            root = GameObject.Instantiate(baseElement.Obj) as GameObject;
        }
        else
        {
            root = new GameObject(currentCharacter);
        }
        root.name = currentCharacter;
        if (root.GetComponent<SkinnedMeshRenderer>() == null)
        {
            root.AddComponent<SkinnedMeshRenderer>();
        }
        if (root.GetComponent<Animator>() == null)
        {
            root.AddComponent<Animator>();
        }
        return Generate(root);
    }

    /// <summary>
    /// Brings a model built earlier up to the current config: pieces no longer worn are removed,
    /// missing ones added.
    /// </summary>
    public GameObject Generate(GameObject root)
    {
        List<string> pieceNames = getPieces(currentCharacter).Select(item => item.name).ToList();
        for (int i = root.transform.childCount - 1; i >= 0; i--)
        {
            Transform child = root.transform.GetChild(i);
            if (pieceNames.Contains(child.name) && !currentConfig.ContainsValue(child.name))
            {
                GameObject.Destroy(child.gameObject);
            }
        }

        foreach (CharacterElement element in getCurrentElements().Values)
        {
            if (element.name == baseName || element.Obj == null || root.transform.Find(element.name) != null)
            {
                continue;
            }
            GameObject piece = GameObject.Instantiate(element.Obj) as GameObject;
            piece.name = element.name;
            piece.transform.parent = root.transform;
            piece.transform.localPosition = Vector3.zero;
            piece.transform.localEulerAngles = Vector3.zero;
            piece.transform.localScale = Vector3.one;
        }

        updateAniElements();
        if (characterCompleteEvent != null)
        {
            characterCompleteEvent(this, EventArgs.Empty);
        }
        return root;
    }

    void updateAniElements()
    {
        List<string> ls_new = new List<string>();
        if (Utils.dressConfigs != null)
        {
            foreach (string elementName in currentConfig.Values)
            {
                if (Utils.dressConfigs.DressConfigModels.Any(item => item.Id == elementName && item.Role == currentCharacter && item.HasAnimation))
                {
                    ls_new.Add(elementName);
                }
            }
        }
        List<string> ls_removed = ls_aniElements.Where(item => !ls_new.Contains(item)).ToList();
        ls_aniElements = ls_new;
        if (characterUnLoadAniEvent != null)
        {
            characterUnLoadAniEvent(ls_removed, EventArgs.Empty);
        }
        if (characterHasAniEvent != null)
        {
            characterHasAniEvent(new List<string>(ls_new), EventArgs.Empty);
        }
    }

    public Dictionary<string, string> getCurrentConfig()
    {
        return new Dictionary<string, string>(currentConfig);
    }

    /// <summary>
    /// The elements the current model is made of, by category; the base under baseName.
    /// </summary>
    public Dictionary<string, CharacterElement> getCurrentElements()
    {
        Dictionary<string, CharacterElement> dic_elements = new Dictionary<string, CharacterElement>();
        CharacterElement baseElement = getElement(baseName);
        if (baseElement != null)
        {
            dic_elements[baseName] = baseElement;
        }
        foreach (KeyValuePair<string, string> pair in currentConfig)
        {
            CharacterElement element = getElement(pair.Value);
            if (element != null)
            {
                dic_elements[pair.Key] = element;
            }
        }
        return dic_elements;
    }

    CharacterElement getElement(string elementName)
    {
        return ls_elements.Where(item => item.characterName == currentCharacter && item.name == elementName).FirstOrDefault();
    }

    IEnumerable<CharacterElement> getPieces(string character)
    {
        return ls_elements.Where(item => item.characterName == character && item.name != baseName);
    }
}
