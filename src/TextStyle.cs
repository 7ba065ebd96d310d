/*
 * Copies a named style from the shared style manager onto this object's UI Text: its font and
 * color and, when the style's shadow color is not fully transparent, a Shadow effect that is
 * reused if present or added otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextStyle : MonoBehaviour
{
	[HideInInspector]
	public string styleName;
	
	Text myText;
	Shadow myShadow;

	void Awake()
	{
		ApplyStyle();
	}

	public void ApplyStyle()
	{
		// An empty name skips styling, and so does a name with no matching style.
		if(styleName != string.Empty)
		{
			TextStyleManager.StyleDefinition style = TextStyleManager.Instance.FindStyleWithName(styleName);
			
			if(style != null)
			{
				if(myText == null)
				{
					myText = GetComponent<Text>();
				}
				
				// Fix font type
				myText.font = style.font;
				// Fix text color
				myText.color = style.textColor;
				
				// Check shadow
				if(style.shadowColor.a > 0.0f)
				{
					myShadow = GetComponent<Shadow>();
					if(myShadow == null)
					{
						myShadow = gameObject.AddComponent<Shadow>();
					}
					
					myShadow.effectColor = style.shadowColor;
					myShadow.effectDistance = style.shadowOffset;
				}
			}
		}	
	}
}
