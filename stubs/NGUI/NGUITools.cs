// Stand-in for NGUI's NGUITools: adding children, destroying, depth changes, sounds and cameras.
using UnityEngine;

public static class NGUITools
{
    static AudioSource mSoundSource;

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        attach(parent, go);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null)
        {
            attach(parent, go);
        }
        return go;
    }

    static void attach(GameObject parent, GameObject go)
    {
        if (parent == null)
        {
            return;
        }
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>
    /// The first T on go or one of its parents, active or not.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }

    public static void Destroy(Object obj)
    {
        // This stub always calls Object.Destroy; NGUI calls DestroyImmediate when the application
        // is not playing.
        if (obj == null)
        {
            return;
        }
        GameObject go = obj as GameObject;
        if (go != null)
        {
            go.transform.parent = null;
        }
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
        {
            Object.DestroyImmediate(obj);
        }
    }

    /// <summary>
    /// Raises the panels under go (or, without a panel, its widgets) above the others.
    /// </summary>
    public static void BringForward(GameObject go)
    {
        // NGUI follows the shift with a renormalizing of panel or widget depths; this stub does
        // not, so each call moves depths by another 1000.
        adjustDepth(go, 1000);
    }

    public static void PushBack(GameObject go)
    {
        adjustDepth(go, -1000);
    }

    static void adjustDepth(GameObject go, int adjustment)
    {
        if (go == null)
        {
            return;
        }
        if (go.GetComponent<UIPanel>() != null)
        {
            foreach (UIPanel p in go.transform.GetComponentsInChildren<UIPanel>())
            {
                p.depth = p.depth + adjustment;
            }
        }
        else
        {
            foreach (UIWidget w in go.transform.GetComponentsInChildren<UIWidget>())
            {
                w.depth = w.depth + adjustment;
            }
        }
    }

    public static Camera FindCameraForLayer(int layer)
    {
        // NGUI searches the cameras in UICamera.list before Camera.main; this stub starts at
        // Camera.main.
        int layerMask = 1 << layer;
        Camera cam = Camera.main;
        if (cam != null && (cam.cullingMask & layerMask) != 0)
        {
            return cam;
        }
        foreach (Camera c in Camera.allCameras)
        {
            if ((c.cullingMask & layerMask) != 0)
            {
                return c;
            }
        }
        return null;
    }

    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip == null)
        {
            return null;
        }
        if (mSoundSource == null)
        {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            mSoundSource = go.AddComponent<AudioSource>();
        }
        mSoundSource.PlayOneShot(clip);
        return mSoundSource;
    }

    /// <summary>
    /// No touch reaches an object whose collider is off or whose button is disabled.
    /// </summary>
    internal static bool isClickable(GameObject go)
    {
        Collider col = go.GetComponent<Collider>();
        if (col != null && !col.enabled)
        {
            return false;
        }
        UIButton btn = go.GetComponent<UIButton>();
        return btn == null || btn.isEnabled;
    }
}
