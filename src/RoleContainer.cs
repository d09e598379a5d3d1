/*
 * Lazily builds a role-id-to-scale dictionary from two parallel inspector lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleContainer : MonoBehaviour 
{
	public List<string> ls_roles = new List<string>();
	public RuntimeAnimatorController animatorController;
	public List<Vector3> vectScale = new List<Vector3>();
	Dictionary<string,Vector3> dic_scale;
	
	void init()
	{
		for(int i=0;i<ls_roles.Count;i++)
		{
			// vectScale needs at least as many entries as ls_roles; a repeated id keeps the later
			// scale.
			dic_scale[ls_roles[i]] = vectScale[i];
		}
	}

	public Dictionary<string,Vector3> getDicScale()
	{
		if(dic_scale==null)
		{
			dic_scale = new Dictionary<string, Vector3>();
			init();
		}
		return dic_scale;
	}
}
