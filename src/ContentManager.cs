/*
 * Keeps an in-memory store of Content records per role, grouped by Category, behind a lazily
 * created single instance. addContent and addContents fill the nested maps and the getters read
 * them back. The getters return null whenever the role or category has nothing stored.
 */
using System.Collections.Generic;
using System.Linq;

public class ContentManager
{

    private static ContentManager instance;
    private Dictionary<string, Dictionary<string, List<Content>>> dic_allContent
        = new Dictionary<string, Dictionary<string, List<Content>>>();

    public static ContentManager getInstance()
    {
        if (instance == null)
        {
            instance = new ContentManager();
        }
        return instance;
    }

    /// <summary>
    /// Missing role and category levels are created on demand. The same content added twice is
    /// stored twice, since the list is appended without any check.
    /// </summary>
    public void addContent(string roleId, Content content)
    {
        if (!dic_allContent.ContainsKey(roleId))
        {
            dic_allContent[roleId] = new Dictionary<string, List<Content>>();
        }
        if (!dic_allContent[roleId].ContainsKey(content.Category))
        {
            dic_allContent[roleId][content.Category] = new List<Content>();
        }
        dic_allContent[roleId][content.Category].Add(content);
    }

    public void addContents(string roleId, List<Content> contents) {
        if (contents == null)
        {
            return;
        }
        foreach (var item in contents)
        {
            addContent(roleId, item);
        }
    }
    /// <summary>
    /// Returns the stored list itself, so changes the caller makes to it show up in later lookups.
    /// </summary>
    public List<Content> getContentsByCategory(string roleId, string category)
    {
        if (!dic_allContent.ContainsKey(roleId))
        {
            return null;
        }
        if (!dic_allContent[roleId].ContainsKey(category))
        {
            return null;
        }
        return dic_allContent[roleId][category];
    }
    public Content getContentByCategory(string roleId, string category, string detailCategory)
    {
        if (!dic_allContent.ContainsKey(roleId))
        {
            return null;
        }
        if (!dic_allContent[roleId].ContainsKey(category))
        {
            return null;
        }
        // Returns the first content in the category whose DetailCategory matches, or null if none
        // does.
        return dic_allContent[roleId][category].Where(item => item.DetailCategory == detailCategory).FirstOrDefault();
    }

    public bool hasCurRoleContent(string roleId)
    {
        return dic_allContent.ContainsKey(roleId);
    }
}
