/*
 * Plain data record grouping an id, a DressConfigModel, a GameObject and a flag.
 */
using UnityEngine;

public class AniElement
{
    public string id;
    public DressConfigModel dcm;
    public GameObject wantedobj;
    public bool isDeal;
}
