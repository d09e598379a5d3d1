using ProtoBuf;

/// <summary>
/// Owned content of one role in one category (dress, motion, sound or pet) and detail category.
/// All, Used and Equip hold comma-separated config ids; PayState holds "id@date~days" entries.
/// </summary>
[ProtoContract]
public class Content
{
    private string category;
    private string detailCategory;
    private string all;
    private string used;
    private string equip;
    private string payState;
    private bool isRandom;

    [ProtoMember(1)]
    public string Category
    {
        get { return category; }
        set { category = value; }
    }

    [ProtoMember(2)]
    public string DetailCategory
    {
        get { return detailCategory; }
        set { detailCategory = value; }
    }

    [ProtoMember(3)]
    public string All
    {
        get { return all; }
        set { all = value; }
    }

    [ProtoMember(4)]
    public string Used
    {
        get { return used; }
        set { used = value; }
    }

    [ProtoMember(5)]
    public string Equip
    {
        get { return equip; }
        set { equip = value; }
    }

    [ProtoMember(6)]
    public string PayState
    {
        get { return payState; }
        set { payState = value; }
    }

    [ProtoMember(7)]
    public bool IsRandom
    {
        get { return isRandom; }
        set { isRandom = value; }
    }
}
