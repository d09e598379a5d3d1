/*
 * Shows one role at a time in a preview area by regenerating its model with the current dress,
 * filling the description labels and picture, and starting a loading animation. When
 * MyGenerateRole reports the model is built, the model is hidden and placed under roleContainer,
 * and an idle motion and a random voice are queued. When the motion arrives, its clip replaces the
 * first animator clip, loading stops and the model appears. Start must run before showNextRole or
 * showPreRole, since it sets totalRoleNum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RoleShowController : MonoBehaviour
{
	public GameObject currentRole;
	public RoleRotateController roleRotateController;
	public RoleContainer roleContainer;
	public RolePlayerInfo rolePlayerInfo;
	public NGUIAniController loading;
	public MyGenerateRole myGenerateRole;
	public UILabel label_roleDes;
	public UILabel label_skillDes;
	public UITexture texture_pic;
	
	public int index = 0;
	int totalRoleNum;
	
	public SoundUtils soundUtils;
	void Start()
	{
		totalRoleNum = Utils.roleConfigs.RoleConfigModels.Length;
		myGenerateRole.generateCompleteEvent += mgr_generateCompleteEvent;
		GlobalController.instance.motionUtils.motion_completeEvent += motionUtils_motion_completeEvent;
		soundUtils.sound_completeEvent+=soundUtils_sound_completeEvent;
	}

	void soundUtils_sound_completeEvent (object sender, MotionEventArgs e)
	{
		AudioClip clip = sender as AudioClip;
		AudioManager.playOnceSound(clip);
	}

	void motionUtils_motion_completeEvent (object sender, MotionEventArgs e)
	{
		// motion_completeEvent is shared through GlobalController, so only results queued with
		// Origin set to this instance are handled.
		if(!e.Origin.Equals(this))
			return;
		Animator animator = currentRole.GetComponent<Animator>();
		AnimationClip ac = sender as AnimationClip;
		// The override controller keeps the base controller's states and swaps only its first
		// clip, so clip 0 of roleContainer.animatorController, set in addMotion, is the slot the
		// loaded motion plays in.
		AnimatorOverrideController aoc = new AnimatorOverrideController();
		aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
		aoc[aoc.animationClips[0]] = ac;
		animator.runtimeAnimatorController = aoc;
		loading.hideAndStopAni();
		currentRole.SetActive(true);
	}
	
	void OnDestroy()
	{
		myGenerateRole.generateCompleteEvent -= mgr_generateCompleteEvent;
		soundUtils.sound_completeEvent-=soundUtils_sound_completeEvent;
		GlobalController.instance.motionUtils.motion_completeEvent-=motionUtils_motion_completeEvent;
	}
	void mgr_generateCompleteEvent (object sender, System.EventArgs e)
	{
		MyGenerateRole mgr = sender as MyGenerateRole;
		currentRole = mgr.character;
		currentRole.SetActive(false);
		positionRole();
		addMotion();
		
		//add voice
		string bundleName = "choose_"+UnityEngine.Random.Range(0,4);
		soundUtils.setQueueSound(new MotionEventArgs { RoleId = rolePlayerInfo.RoleID, BundleName = bundleName, Origin = this });
		
	}

	void positionRole()
	{
		currentRole.transform.parent = roleContainer.transform;
		currentRole.transform.localPosition = Vector3.zero;
		currentRole.transform.localEulerAngles = Vector3.zero;
		// The indexer throws KeyNotFoundException if the RoleID is not listed in
		// roleContainer.ls_roles.
		currentRole.transform.localScale =roleContainer.getDicScale()[rolePlayerInfo.RoleID];
		roleRotateController.setRole(currentRole,rolePlayerInfo.RoleID);
	}
	void addMotion()
	{
		Animator am = currentRole.GetComponent<Animator>();
		am.applyRootMotion = false;
		am.runtimeAnimatorController = roleContainer.animatorController;
		
		string bundle = Utils.getIdelMotion(rolePlayerInfo.CurrentIdleMotion);

		GlobalController.instance.motionUtils.setQueueMotion(new MotionEventArgs { RoleId = rolePlayerInfo.RoleID, BundleName = bundle, Origin = this });
	}
	public void showRole(string id)
	{
		// Unlike the RolePlayerInfo overload, this path reads the role from Dic_allRolesInfo,
		// which throws for an unknown id, and does not unload the previous character's elements.
		if(rolePlayerInfo!=null&&rolePlayerInfo.RoleID==id)
		{
			return;
		}
		rolePlayerInfo = GlobalController.myInfo.Dic_allRolesInfo[id];
		showRole();
	}

	void showRole()
	{
		if (currentRole != null)
		{
			Destroy(currentRole.gameObject);
		}
		Dictionary<string, string> dic = Utils.getDress(rolePlayerInfo.CurrentDress);
		myGenerateRole.GenerateMyCharacter(rolePlayerInfo.RoleID, dic,true);
		RoleConfigModel model = Utils.getRoleConfigModel(rolePlayerInfo.RoleID);
		label_roleDes.text = model.RoleDes;
		label_skillDes.text = model.SkillDes;
		StartCoroutine(setPic(model.Pic));
		
		loading.showAndBeginAni();
	}

	IEnumerator setPic(string mapName)
	{
		// Loads model.Pic as a PNG from the platform's characterPics folder, then sizes the
		// texture widget to the image's pixel size.
		string filePath = Path.Combine(Utils.getPlatformPath("characterPics"),mapName+".png");
		WWW www = new WWW(filePath);
		yield return www;
		texture_pic.mainTexture = www.texture;
		texture_pic.width = texture_pic.mainTexture.width;
		texture_pic.height = texture_pic.mainTexture.height;
		www.Dispose();
	}
	
	public void showRole(RolePlayerInfo rolePlayerInfo)
	{
		if(this.rolePlayerInfo!=null&&this.rolePlayerInfo.RoleID==rolePlayerInfo.RoleID)
		{
			return;
		}
		//释放之前的人物
		if(this.rolePlayerInfo!=null)
		{
			foreach(KeyValuePair<string,CharacterElement> ce in myGenerateRole.getCurrentElements())
			{
				ce.Value.unload();
			}
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}

		this.rolePlayerInfo = rolePlayerInfo;
		showRole();
	}

	public void updateRole(RolePlayerInfo rolePlayerInfo)
	{
		// Only replaces the stored info; no model is rebuilt, and a later showRole with the same
		// RoleID returns early.
		this.rolePlayerInfo = rolePlayerInfo;
	}

	public void showNextRole()
	{
		index++;
		// Wraps past the end: with 5 roles, index 4 becomes 5 and then 0; a totalRoleNum of 0
		// throws DivideByZeroException.
		index = index % totalRoleNum;
		showRole(index);
	}

	void showRole(int index)
	{
		string id = Utils.roleConfigs.RoleConfigModels[index].RoleID;
		RolePlayerInfo info = null;
		if (GlobalController.myInfo.Dic_allRolesInfo.ContainsKey(id))
		{
			info = GlobalController.myInfo.Dic_allRolesInfo[id];
		}else{
			info = Utils.getRoleBaseInfoByID(id);
		}
		showRole(info);
	}

	public void showPreRole()
	{
		index--;
		if (index < 0)
		{
			// Wraps below zero: with 5 roles, index 0 becomes -1 and then 4; the modulo leaves an
			// index already in range unchanged.
			index += totalRoleNum;
		}
		index = index % totalRoleNum;
		showRole(index);
	}

}
