/*
 * A resource counter that adds nothing to UIResourceCounter.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICoinsDisplay : UIResourceCounter
{
}
