/*
 * A tkButton subclass that adds no behaviour beyond its empty constructor.
 */
using UnityEngine;

public class ButtonChangeSlot : tkButton 
{
	public ButtonChangeSlot()
	{
	}
}
