/*
 * Behaves exactly like Button; it adds no members.
 */
using UnityEngine.UI;

public class SnailButton : Button
{
	
}
