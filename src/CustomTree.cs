/*
 * A flat list of items, each pointing at its parent, used as a search tree. AddItem attaches data
 * under the first item whose data equals parent, or adds it as a root when none matches. Repeated
 * data values therefore attach to the earliest match.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomTree<T>
{
	public List<CustomTreeItem<T>> Items = new List<CustomTreeItem<T>>();
	
	public CustomTree(){

	}
	
	public void AddItem(T parent, T data)
	{
		CustomTreeItem<T> searchItem = Items.Find (x=>x.data.Equals(parent));
		if (searchItem != null) {
			Items.Add (new CustomTreeItem<T> (data, searchItem));
			
		} else {
			Items.Add (new CustomTreeItem<T> (data));
			
		}
	}
	
}


public class CustomTreeItem<T>
{
	public CustomTreeItem<T> parent;
	public T data;
	/// <summary>
	/// Only the three-argument constructor sets childs, and AddItem never fills it.
	/// </summary>
	public List<CustomTreeItem<T>> childs;
	public CustomTreeItem (T data)
	{
		this.data = data;
		parent = null;
		
	}
	public CustomTreeItem (T data, CustomTreeItem<T> parent)
	{
		this.data = data;
		this.parent = parent;
	}
	public CustomTreeItem (T data, CustomTreeItem<T> parent, List<CustomTreeItem<T>> childs)
	{
		this.data = data;
		this.parent = parent;
		this.childs = childs;
	}
}
