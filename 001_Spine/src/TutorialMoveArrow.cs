/*
 * A TutorialDialog subclass that adds no behavior of its own.
 */
using UnityEngine;

public class TutorialMoveArrow : TutorialDialog
{
	
}
