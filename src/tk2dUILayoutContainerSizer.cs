/*
 * Lays out child layout items in one row or column inside the container's bounds minus margins.
 * DoChildLayout sizes items in two passes. First, fixed-size items keep their current extent and
 * fill-percentage items take their share. Then the remaining items split the leftover space by
 * sizeProportion. It then places items in list order, left to right or top to bottom, and
 * accumulates innerSize.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUILayoutContainerSizer")]
public class tk2dUILayoutContainerSizer : tk2dUILayoutContainer
{
	public bool horizontal = false;
	public float spacing = 0;
	public bool expand = true;
	public Vector2 margin = Vector2.zero;

	private static int IX = 0;
	
  protected override void DoChildLayout()
  {
		int numItems = layoutItems.Count;
		if (numItems == 0)
			return;

    float xSizeAvailable = ((bMax.x - bMin.x) - 2*margin.x);
    float ySizeAvailable = ((bMax.y - bMin.y) - 2*margin.y);
		
		// Linear sizes of the boxen
		float lenAvailable = ((horizontal == true) ? xSizeAvailable : ySizeAvailable) - spacing * (numItems - 1);
		
		// must always start from 1.0 and apply percentages downwards
		float fillPerc = 1.0f;
		// calculate space available to non fixed and non filled pieces
		float flexSpace = lenAvailable;
		float sizePropTotal = 0;
		
		// First assign sizes to non flexible widgets
		float[] sizes = new float[numItems];
		for (int i = 0; i < numItems; ++i)
		{
			tk2dUILayoutItem item = layoutItems[i];
			if (item.fixedSize)
			{
				sizes[i] = horizontal == true ? item.layout.bMax.x - item.layout.bMin.x : item.layout.bMax.y - item.layout.bMin.y;
				flexSpace -= sizes[i];
			}
			else if (item.fillPercentage > 0)
			{
				// Percentages compound: 50% then 50% yields 0.5 and then 0.25 of lenAvailable.
				float pc = (fillPerc * item.fillPercentage / 100);
				sizes[i] = lenAvailable * pc;
				flexSpace -= sizes[i];
				fillPerc -= pc;
			}
			else
			{
				sizePropTotal += item.sizeProportion;
			}
		}
		
		// assign flexible sized to remaining widgets
		for (int i = 0; i < numItems; ++i)
		{
			tk2dUILayoutItem item = layoutItems[i];
			if (!item.fixedSize && item.fillPercentage <= 0)
			{
				// Flexible items split flexSpace by proportion, e.g. proportions 1 and 3 over 40
				// give 10 and 30.
				sizes[i] = flexSpace * item.sizeProportion / sizePropTotal;
			}
		}
		
		// Layout
		Vector3 start = Vector3.zero, end = Vector3.zero;
		float accum = 0.0f;
		// Start and end are built in the same space as bMin/bMax, then mapped through this matrix
		// before SetBounds.
		Matrix4x4 parentInvMatrix = transform.worldToLocalMatrix;
		if (horizontal == true) 
		{
			// Only margins and spacing are counted here; each item's size is added along the main
			// axis in the loop.
			innerSize = new Vector2(2*margin.x + spacing*(numItems-1), bMax.y - bMin.y);
		}
		else 
		{
			innerSize = new Vector2(bMax.x - bMin.x, 2*margin.y + spacing*(numItems-1));			
		}
		for (int i = 0; i < numItems; ++i)
		{
			tk2dUILayoutItem item = layoutItems[i];
			
			Matrix4x4 itemMatrix = Matrix4x4.identity;
			
			// layout transformations
			if (horizontal == true)
			{
				if (expand)
				{
					start.y = bMin.y + margin.y;
					end.y = bMax.y - margin.y;					
				}
				else
				{
					start.y = item.layout.bMin.y;
					end.y = item.layout.bMax.y;
				}
				
				start.x = bMin.x + margin.x + accum;
				end.x = start.x + sizes[i];
			}
			else
			{
				if (expand)
				{
					start.x = bMin.x + margin.x;
					end.x = bMax.x - margin.x;					
				}
				else
				{
					start.x = item.layout.bMin.x;
					end.x = item.layout.bMax.x;
				}
				
				// Vertical stacking runs downward from the top edge, so accum is subtracted.
				end.y = bMax.y - margin.y - accum;
				start.y = end.y - sizes[i];
			}
			
			item.layout.SetBounds(parentInvMatrix.MultiplyPoint(start), parentInvMatrix.MultiplyPoint(end));
			
			accum += sizes[i] + spacing;
			if (horizontal == true)
			{
				innerSize.x += sizes[i];
			}
			else
			{
				innerSize.y += sizes[i];
			}
		}
  }


	
}
