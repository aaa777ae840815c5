/*
 * Lays out the child ScalableFill sections side by side along one axis of containerSize. Start
 * collects the children, rebalances their fillPercentage shares, then sizes and places each one.
 * That order matters because sizing and positioning both read the rebalanced shares. With
 * ExecuteInEditMode, Start can also run in the editor, so the layout is applied there too.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class FillScaler : MonoBehaviour
{
	[HideInInspector]
	public List<ScalableFill> scalableFills;
	[HideInInspector]
	public Vector2 containerSize;
	[HideInInspector]
	public bool showDebugSizeOutline = true;

	/// <summary>
	/// Picks the layout axis: x when true, y when false. It decides both where sections are placed
	/// and which dimension is scaled by each share.
	/// </summary>
	public bool positionHorizontally = true;

	public virtual void Start()
	{
		int numChildren = transform.childCount;
		scalableFills.Clear();
		
		for (int i = 0; i < numChildren; i++)
		{
			ScalableFill child = transform.GetChild(i).GetComponent<ScalableFill>();
			if (child)
			{
				scalableFills.Add(child);
			}
		}
		
		SpaceOutFills();
		ResizeSections();
		PositionSections();
	}

	/// <summary>
	/// Each centre is the running sum of the shares minus half the current share, mapped onto a
	/// container centred at the origin. For example, with shares 0.5 and 0.5 and width 10, the
	/// centres are 0.25*10-5 = -2.5 and 0.75*10-5 = 2.5.
	/// </summary>
	protected virtual void PositionSections()
	{
		float positionPercentage = 0f;
		
		for (int i = 0, count = scalableFills.Count; i < count; i++)
		{

			
			float length = scalableFills[i].fillPercentage;
			positionPercentage += length;
			float middlePoint = positionPercentage - (length * 0.5f);
			
			
			Vector3 position = Vector3.zero;
			if (positionHorizontally)
			{
				position.x = middlePoint * containerSize.x - containerSize.x * 0.5f;
			}
			else
			{
				position.y = middlePoint * containerSize.y - containerSize.y * 0.5f;
			}
			
			scalableFills[i].transform.localPosition = position;
			
		}
	}
	/// <summary>
	/// The layout axis gets share times container length, and the other axis keeps the full
	/// container length. For example, share 0.25 in a (8,2) horizontal container gives (2,2).
	/// </summary>
	protected virtual void ResizeSections()
	{
		foreach (ScalableFill child in scalableFills)
		{

			
			Vector2 newSize = new Vector2(child.fillPercentage * containerSize.x, child.fillPercentage * containerSize.y);
			if (positionHorizontally)
			{
				newSize.y = containerSize.y;
			}
			else
			{
				newSize.x = containerSize.x;
			}

			child.ResizeTo(newSize);
			
			
		}
		
	}

	/// <summary>
	/// Fills with addedToHierarchy false count as new. With no new fills, any leftover space is
	/// split evenly, so the shares 0.3 and 0.3 become 0.5 and 0.5.
	/// </summary>
	private void SpaceOutFills()
	{
		List<ScalableFill> newFills = new List<ScalableFill>();
		
		foreach (ScalableFill fill in scalableFills)
		{//filters the new fills
			if (fill.addedToHierarchy == false)
			{
				newFills.Add(fill);
			}
		}
		
		// An empty list leaves remainingSpace as 1/0, but the loop below then has nothing to
		// change.
		if (newFills.Count == 0)
		{
			float space = 0f;
			
			foreach (ScalableFill fill in scalableFills)
			{
				space += fill.fillPercentage;
			}
			
			float remainingSpace = 1f - space;
			
			remainingSpace /= scalableFills.Count;
			
			foreach (ScalableFill fill in scalableFills)
			{
				fill.fillPercentage += remainingSpace;
			}
			
		}
		else
		{
			
			// Each new fill gets 0.2, and the old fills give it up evenly. For example, two old
			// fills at 0.5 and one new fill give 0.2/2 = 0.1 taken from each, leaving 0.4, 0.4 and
			// 0.2.
			float spacePerFill = 0.2f;
			float spaceToTake = newFills.Count * spacePerFill;
			
			// If every fill is new, oldFillCount is 0 and the division gives infinity.
			int oldFillCount = scalableFills.Count - newFills.Count;
			
			spaceToTake /= oldFillCount;
			
			
			foreach (ScalableFill fill in scalableFills)
			{
				if (fill.addedToHierarchy)
				{
					fill.fillPercentage -= spaceToTake;
				}
			}
			
			foreach (ScalableFill fill in newFills)
			{
				fill.fillPercentage = spacePerFill;
				// Marking the fill means the next Start counts it as old and only rebalances it.
				fill.addedToHierarchy = true;
			}
			
			
			
		}
	}
}
