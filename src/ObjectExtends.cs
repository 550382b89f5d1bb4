/*
 * Extension helpers: seconds from a float, name lookup over a collection, clearing a Transform's
 * children, string encryption through Native, rich-text tags, single-axis position setters and
 * layer assignment. Each method works only on the object it extends and keeps no state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class ObjectExtends
{
    #region Float Object Extends

    public static int ToSecond(this float time)
    {
        // Gives the seconds within the current minute; for example, 125.7 gives 5.
        return Mathf.FloorToInt(time % 60);
    }

    #endregion

    #region GameObject Object Extends

    public static GameObject Find(this IEnumerable array, string name)
    {
        // Each element is cast to GameObject, so any other element type throws
        // InvalidCastException. Returns the first match by name, or null.
        foreach (GameObject obj in array)
        {
            if (obj.name == name)
            {
                return obj;
            }
        }

        return null;
    }

    #endregion

    #region Transform Functions

    public static void Clear(this Transform me)
    {
        foreach (Transform child in me)
        {
            // Object.Destroy takes effect at the end of the frame, so the loop still sees every
            // child and they remain under the Transform until then.
            Object.Destroy(child.gameObject);
        }
    }

    public static void Clear(this Transform me, Func<Transform, bool> check)
    {
        foreach (Transform child in me)
        {
            if (check.Invoke(child))
            {
                Object.Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// With clearing true, callback runs before Destroy is requested. With false it runs after the
    /// request, but the child still exists until the frame ends either way.
    /// </summary>
    public static void Clear(this Transform me, Action<Transform> callback, bool clearing)
    {
        foreach (Transform child in me)
        {
            if ( clearing )
            {
                callback.Invoke(child);
            }
            
            Object.Destroy(child.gameObject);

            if (!clearing)
            {
                callback.Invoke(child);
            }
        }
    }

    #endregion

    #region String Object Extends

    public static string Encrypt(this string strString)
    {
        // Same DES/Base64 result as Native.Encrypt, so Decrypt reverses it.
        return Native.Encrypt(strString);
    }

    public static string Decrypt(this string strString)
    {
        return Native.Decrypt(strString);
    }

    #endregion

    #region Dictionary Object Extends
    public static string GetValue(this Dictionary<string, string> me, string key)
    {
        if (me.ContainsKey(key))
        {
            return me[key];
        }

        // A missing key gives an empty string instead of throwing.
        return string.Empty;
    }
    #endregion

    #region tk2dTextMesh RichText Object Extends
    public static string Bold(this string text)
    {
        return string.Format("<b>{0}</b>", text);
    }

    public static string Italic(this string text)
    {
        return string.Format("<i>{0}</i>", text);
    }

    public static string Size(this string text, int pixel)
    {
        return string.Format("<size={0}>{1}</size>", pixel, text);
    }

    public static string Color(this string text, Color color)
    {
        // Color32 maps each 0–1 channel to 0–255. Color.red becomes the tag "<color=#FF0000FF>".
        Color32 color32 = (Color32)color;
        return string.Format("<color=#{0}{1}{2}{3}>{4}</color>", color32.r.ToString("X2"), color32.g.ToString("X2"), color32.b.ToString("X2"), color32.a.ToString("X2"), text);
    }

    public static string Color(this string text, string rrggbbaa)
    {
        // The text is inserted as given, so the caller must supply the full colour value,
        // including any leading '#'.
        return string.Format("<color={0}>{1}</color>", rrggbbaa, text);
    }
    #endregion

    #region Transform,GameObject Object Extends

    public static void SetX(this Transform me, float x)
    {
        // Replaces the whole position with only one axis changed; the other two are read back
        // first.
        me.position = new Vector3(x, me.position.y, me.position.z);
    }

    public static void SetY(this Transform me, float y)
    {
        me.position = new Vector3(me.position.x, y, me.position.z);
    }

    public static void SetZ(this Transform me, float z)
    {
        me.position = new Vector3(me.position.x, me.position.y, z);
    }

    public static void SetLocalX(this Transform me, float x)
    {
        me.localPosition = new Vector3(x, me.localPosition.y, me.localPosition.z);
    }

    public static void SetLocalY(this Transform me, float y)
    {
        me.localPosition = new Vector3(me.localPosition.x, y, me.localPosition.z);
    }

    public static void SetLocalZ(this Transform me, float z)
    {
        me.localPosition = new Vector3(me.localPosition.x, me.localPosition.y, z);
    }
    #endregion

    #region GameObject Object Extends

    public static void SetLayer( this GameObject me , LayerMask layer )
    {
        // The LayerMask is converted implicitly to int when assigned.
        me.layer = layer;
    }

    public static void SetLayer( this GameObject me, LayerMask layer , bool recurrence )
    {
        me.layer = layer;

        if ( recurrence )
        {
            foreach ( Transform child in me.transform )
            {
                // The child's layer is set here and again by the recursive call. The recursion is
                // what reaches grandchildren and deeper descendants.
                child.gameObject.layer = layer;

                child.gameObject.SetLayer( layer, recurrence );
            }
        }
    }

    #endregion
}
