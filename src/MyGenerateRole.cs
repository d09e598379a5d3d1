/*
 * Builds a character figure through a CharacterGenerator and attaches extra animated pieces to its
 * bones. Callers request a new figure or an element change, which clears usingLatestConfig. Update
 * then rebuilds once, after the generator's config is ready. The generator reports the piece ids
 * it needs through characterHasAniEvent, and each missing id is queued on an ObjUtils loader. The
 * loader's completion callback stores the loaded object in dic_currentAniElement, and
 * addAniElement clones it onto a bone of the figure. generateComplete raises generateCompleteEvent
 * the first time everything is in place after a full request, and changeElementCompleteEvent on
 * later completions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
public class MyGenerateRole : MonoBehaviour
{
    /// <summary>
    /// Created on first use in GenerateMyCharacter when not assigned, which is also where its three
    /// events are subscribed.
    /// </summary>
    public CharacterGenerator generator;

    public GameObject character;
	/// <summary>
	/// False means Update must rebuild on the next frame in which the generator's config is ready;
	/// every change method clears it.
	/// </summary>
	private bool usingLatestConfig;
    public ObjUtils mobjUtils;

    bool isGenerateAll;
    /// <summary>
    /// Chooses in Update between building a fresh figure with Generate() and rebuilding the current
    /// one with Generate(character).
    /// </summary>
    bool newCharacterRequested = true;
    /// <summary>
    /// Chooses which event generateComplete raises; GenerateMyCharacter sets it and the first
    /// completion clears it.
    /// </summary>
    bool newAllRequested = true;
    /// <summary>
    /// Loaded pieces keyed by their full id in the form part_elementId; isDeal marks pieces already
    /// cloned onto the figure.
    /// </summary>
    Dictionary<string, AniElement> dic_currentAniElement = new Dictionary<string, AniElement>();
    /// <summary>
    /// Ids the generator last reported as needed; IsGenerateAll compares its count with the number
    /// of handled pieces.
    /// </summary>
    List<string> ls_allElement = new List<string>();
    public event EventHandler generateCompleteEvent;
    public event EventHandler changeElementCompleteEvent;

    /// <summary>
    /// Lazily adds an ObjUtils that loads from the "assetbundles" directory and hooks its
    /// completion handler, so queue through this property rather than the field.
    /// </summary>
    public ObjUtils MobjUtils
    {
        get
        {
            if (mobjUtils == null)
            {
                mobjUtils = gameObject.AddComponent<ObjUtils>();
                mobjUtils.dirName = "assetbundles";
                mobjUtils.completeEvent += new EventHandler<PetEventArgs>(objUtils_completeEvent);
            }
            return mobjUtils;
        }
        set
        {
            mobjUtils = value;
        }
    }


    void Awake()
    {
        regCompleteEvent();
    }

    /// <summary>
    /// Removing before adding leaves exactly one subscription even when this runs more than once on
    /// the same loader.
    /// </summary>
    public void regCompleteEvent()
    {
        if (mobjUtils != null)
        {
            mobjUtils.completeEvent -= new EventHandler<PetEventArgs>(objUtils_completeEvent);
            mobjUtils.completeEvent += new EventHandler<PetEventArgs>(objUtils_completeEvent);
        }
    }

    /// <summary>
    /// The loader can serve several requesters, so only results whose orign is this instance are
    /// kept; a fresh AniElement replaces any earlier entry for the same id.
    /// </summary>
    void objUtils_completeEvent(object sender, PetEventArgs e)
    {
        

        if (!e.orign.Equals(this))
        {
            return;
        }
        int index = e.petId.IndexOf('_');
        string part = e.petId.Substring(0, index);
        string eleId = e.petId.Substring(index + 1);
        dic_currentAniElement[e.petId] = new AniElement()
        {
            id = e.petId,wantedobj = e.obj
        };

            addAniElement();
    }

    /// <summary>
    /// Attaches one unhandled piece and then calls itself for the next, so every loaded piece is
    /// attached; pieces loaded before the figure exists stay queued until Update calls it.
    /// </summary>
    void addAniElement(){
        if (character == null)
        {
            return;
        }
        // When nothing matches, FirstOrDefault yields a default pair whose Key is null, which ends
        // the recursion below.
        KeyValuePair<string, AniElement> pair=dic_currentAniElement.Where(item => item.Value.isDeal == false).FirstOrDefault();
        if (pair.Key==null)
        {
            return;
        }
        // The entry then holds the clone rather than the loaded asset, so the unload handler
        // destroys the copy that sits on the figure.
        GameObject copyObj=GameObject.Instantiate(pair.Value.wantedobj) as GameObject;


        dic_currentAniElement[pair.Key].isDeal = true;
        dic_currentAniElement[pair.Key].wantedobj = copyObj;

        // The element id is the text after the first underscore, so "hat_12" gives "12", whose
        // bone config names a child transform found under the figure.
        int index = pair.Key.IndexOf('_');
        string eleId = pair.Key.Substring(index + 1);
        string boneName = Utils.getBoneConfigByElementId(eleId).BoneName;
        Transform targetBone = character.transform.Find(boneName);
        copyObj.transform.parent=targetBone.transform;
        copyObj.transform.localPosition = new Vector3(0f, 0f, 0f);
        copyObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // World rotation is copied from the figure, not reset locally like position and scale.
        copyObj.transform.rotation = character.transform.rotation;
        // Completion is checked after every attach, so the event fires as soon as the last
        // expected piece is placed.
        generateComplete();
        addAniElement();

    }

     /// <summary>
     /// Unsubscribing stops the generator and loader from calling back into a destroyed component;
     /// a new delegate removes the old one because delegates compare by target and method.
     /// </summary>
     void OnDestroy()
    {
        if (generator != null)
        {
            generator.characterHasAniEvent -= new EventHandler(generator_characterHasAniEvent);
            generator.characterUnLoadAniEvent -= new EventHandler(generator_characterUnLoadAniEvent);
            generator.characterCompleteEvent -= new EventHandler(generator_characterCompleteEvent);
        }
        if (mobjUtils != null)
        {
            mobjUtils.completeEvent -= new EventHandler<PetEventArgs>(objUtils_completeEvent);
        }
    }

    /// <summary>
    /// The sender is the list of ids to drop; each held piece is destroyed and forgotten, so a
    /// later request for it loads it again.
    /// </summary>
    void generator_characterUnLoadAniEvent(object sender, EventArgs e)
    {
        List<string> changeList = (sender as List<string>);
        foreach (string str in changeList)
        {
            if (dic_currentAniElement.ContainsKey(str))
            {
                Destroy(dic_currentAniElement[str].wantedobj);
                dic_currentAniElement.Remove(str);
            }
        }
    }

    /// <summary>
    /// The sender list becomes the full expected set, and only ids not yet held are queued, so
    /// pieces already loaded are not fetched twice.
    /// </summary>
    void generator_characterHasAniEvent(object sender, EventArgs e)
    {

        ls_allElement = sender as List<string>;

        foreach (string str in ls_allElement)
        {
            if (!dic_currentAniElement.ContainsKey(str))
            {
                MobjUtils.setQueueObj(new PetEventArgs()
                    {
                        petId = str,orign=this
                    });
            }
        }
    }

    public void init()
    {
        if (CharacterGenerator.ReadyToUse)
        {
        }
    }

    /// <summary>
    /// Complete means the figure exists and, when extra pieces are expected, every one of them is
    /// attached to it; the setter's value is never read here.
    /// </summary>
    public bool IsGenerateAll
    {
        get
        {
            if (ls_allElement.Count == 0)
            {
                return character != null;
            }
            // For example, with three expected ids and two handled pieces this is false until the
            // third piece is attached.
            return character != null && ls_allElement.Count == dic_currentAniElement.Values.Count(item => item.isDeal);
        }
        set
        {
            isGenerateAll = value;
        }
    }

    void generateComplete()
    {
        if (!IsGenerateAll)
        {
            return;
        }
        if (newAllRequested)
        {
            if (generateCompleteEvent != null)
            {
                generateCompleteEvent(this, null);
            }
        }
        else
        {
            if (changeElementCompleteEvent != null)
            {
                changeElementCompleteEvent(this, null);
            }
        }
        // After the first full completion, later completions report as element changes until
        // GenerateMyCharacter sets the flag again.
        newAllRequested = false;
        
    }

    /// <summary>
    /// At most one rebuild happens per change request, because usingLatestConfig stays true until a
    /// change method clears it.
    /// </summary>
    void Update()
    {
        if (generator == null)
        {
            return;
        }
        if (usingLatestConfig)
        {
            return;
        }
		if( !generator.ConfigReady )
        {
			return;
		}
        usingLatestConfig = true;

        if (newCharacterRequested)
        {

            character = generator.Generate();

            //生成角色后，重置shader
            Renderer renderer=character.GetComponent<Renderer>();
            // Each entry of renderer.materials is a per-renderer instance, so the toon shader swap
            // leaves shared material assets untouched.
            for (int i = 0; i < renderer.materials.Length; i++)
            {
                renderer.materials[i].shader = GlobalController.getToonShader();
            }


            // The figure stays hidden until a listener activates it, for example after its motion
            // clip has loaded.
            character.gameObject.SetActive(false);
            
            // Pieces that finished loading before the figure existed are attached now; with no
            // expected pieces, the check below completes at once.
            addAniElement();
            generateComplete();
            newCharacterRequested = false;

            

            character.GetComponent<SkinnedMeshRenderer>().updateWhenOffscreen = true;
        }
        else
        {
            // An element change rebuilds the existing figure and reports the change without
            // waiting for pieces.
            character = generator.Generate(character);
            if (changeElementCompleteEvent != null)
            {
                changeElementCompleteEvent(this, null);
            }
        }
        
    }
     
    void ChangeCharacter(bool next)
    {
        generator.ChangeCharacter(next);

        usingLatestConfig = false;
        newCharacterRequested = true;
    }

	void ChangeMyCharacter(string character,  Dictionary<string, string> pairs)
	{
		generator.PrepareMyConfig(character, pairs);
		
		usingLatestConfig = false;
		newCharacterRequested = true;
	}

	/// <summary>
	/// Clearing the piece tracking makes IsGenerateAll start fresh for the new figure; the build
	/// itself happens in a later Update.
	/// </summary>
	public void GenerateMyCharacter(string character,  Dictionary<string, string> pairs,bool destoryLast)
	{
        newAllRequested = true;
        ls_allElement.Clear();
        dic_currentAniElement.Clear();


        // When destoryLast is false, the old figure stays in the scene while the reference is
        // replaced on the next build.
        if (destoryLast && this.character != null)
        {
            GameObject.Destroy(this.character);
        }
        if (generator == null)
        {
            generator = CharacterGenerator.getNewGenarator();
            generator.characterHasAniEvent += new EventHandler(generator_characterHasAniEvent);
            generator.characterUnLoadAniEvent += new EventHandler(generator_characterUnLoadAniEvent);

            generator.characterCompleteEvent += new EventHandler(generator_characterCompleteEvent);
            CharacterGenerator.CreateWithMyConfig(generator, character,pairs);   
        }
        else
        {
            generator.PrepareMyConfig(character, pairs);

        } 
        
		usingLatestConfig = false;
		newCharacterRequested = true;
    }

    void generator_characterCompleteEvent(object sender, EventArgs e)
    {
      

    }



	/// <summary>
	/// Element changes leave newCharacterRequested untouched, so after the first build Update takes
	/// the Generate(character) path.
	/// </summary>
	void ChangeElement(string catagory, bool next,string anim)
	{
		generator.ChangeElement(catagory, next);
      
		usingLatestConfig = false;
	}

    public void ChangeMyElement(string catagory, string elementName)
    {
        generator.ChangeMyElement(catagory,  elementName);
       
        usingLatestConfig = false;
    }
    
    public void ChangeMyTotalElement(string character, Dictionary<string, string> pairs)
    {
        generator.PrepareMyConfig(character, pairs);

        usingLatestConfig = false;
    }

    /// <summary>
    /// Both getters need generator to be set, either in the inspector or by GenerateMyCharacter.
    /// </summary>
    public Dictionary<string, string> getCurrentConfig()
    {
        return generator.getCurrentConfig();
    }

    public Dictionary<string, CharacterElement> getCurrentElements()
    {
        return generator.getCurrentElements();
    }


}
