/*
 * Marks a member with a save key and an optional order for saving and loading code to read.
 */
using UnityEngine;
using System;


using SimpleJSON;

public class SaveableAttribute : Attribute
{
	public string _key;
	public int _order;

    /// <summary>
    /// Order is left at 0 when this constructor is used.
    /// </summary>
    public SaveableAttribute(string key)
    {
        _key = key;
    }

    public SaveableAttribute(string key, int order)
    {
        _key = key;
        _order = order;
    }

    public string Key
    {
        get
        {
            return _key;
        }
    }

    public int Order
    {
        get
        {
            return _order;
        }
    }
}
