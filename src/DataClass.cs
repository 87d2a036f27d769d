/*
 * Plain data holders for catalog items, dressed-item records and named categories of items. Only
 * Category has a constructor with logic, and DataClass is empty.
 */
using UnityEngine;
using System.Collections.Generic;



public class struct_Item
{
    public string name;
    public string type;
    public int typeIndex;
    public int layerIndex;
    public string texture;
    public string model;
    public string material;
    public List<string> listTypeToDisabled;
    public Color color;
    public Color colorDecal;
    public int scaleTiling;
    public string thumbnail;
    public int price;
    public bool isFree;
    public bool isNew;
    public int dayNotification;
}

public class struct_ItemDressed
{
    public string itemName;
    public int category;
}

public class Category
{
    public string name;
    public List<struct_Item> listItems;

    /// <summary>
    /// Starts with an empty name and an empty list, so items can be added without a null check.
    /// </summary>
    public Category()
    {
        name = string.Empty;
        listItems = new List<struct_Item>();
    }
}

public class DataClass {
	public DataClass () {
	}
}
