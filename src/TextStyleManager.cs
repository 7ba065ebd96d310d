/*
 * Holds the list of text styles, loaded on the first Instance access from a resource prefab named
 * TextStyleManager, and finds styles by name with a linear scan.
 */
using System;
using UnityEngine;

public class TextStyleManager : MonoBehaviour 
{	
	[Serializable]
	public class StyleDefinition
	{
		public string name;
		public Font font;
		public Color textColor;
		public Vector2 shadowOffset;
		public Color shadowColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
	}


	public StyleDefinition[] textStyles;
	
	static TextStyleManager instance = null;
	
	public static TextStyleManager Instance
    {
		get 
		{			
			if(instance == null)
			{
				instance = Resources.Load<GameObject>("TextStyleManager").GetComponent<TextStyleManager>();
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Returns the first matching index, so duplicate names resolve to the earliest entry; returns
	/// -1 when nothing matches.
	/// </summary>
	public int IndexOfStyle(string name)
	{
		int idx=-1;
		
		for(int i=0; i<textStyles.Length; i++)
		{
			StyleDefinition style = textStyles[i];
			if(style.name == name)
			{
				idx = i;
				break;
			}
		}
		
		return idx;
	}
	
	public StyleDefinition FindStyleWithName(string name)
	{
		StyleDefinition style = null;
		
		int idx = IndexOfStyle(name);
		
		if(idx != -1)
		{
			style = textStyles[idx];
		}
		return style;
	}
}
