/*
 * On start picks a random material from the list and swaps it into the shared material slots of
 * the listed renderers. The first swap replaces sourceMaterial; later swaps replace the material
 * applied last, tracked in nowUsedMaterial.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomSkin : MonoBehaviour
{
	public Material sourceMaterial;
	public Material randomMaterial;
	public Material nowUsedMaterial;
	public List<Material> targetMaterialList = new List<Material>();

	public List<Renderer> targetRendererList = new List<Renderer>();

	public void Start()
	{
		RandomSkip();
	}

	[ContextMenu("RandomSkip")]
	public void RandomSkip()
	{
		// Range(0, count*100) % count gives an index from 0 to count-1, e.g. count 3 and draw 250
		// gives 1.
		randomMaterial = targetMaterialList[Random.Range(0, targetMaterialList.Count * 100) % targetMaterialList.Count];
		ReplaceWheelMaterial();
	}

	[ContextMenu("ReplaceWheelMaterial")]
	public void ReplaceWheelMaterial()
	{
		for (int i = 0;i<targetRendererList.Count;i++)
		{
			if (targetRendererList[i] != null)
			{
				Material[] mlist = targetRendererList[i].sharedMaterials;
				if (nowUsedMaterial == null)
				{
					ReplaceMaterialArray(ref mlist, sourceMaterial, randomMaterial);
				}
				else
				{
					ReplaceMaterialArray(ref mlist, this.nowUsedMaterial, randomMaterial);
				}
				// The edited array is assigned back so the renderer uses the new slots.
				targetRendererList[i].sharedMaterials = mlist;
			}
		}
		nowUsedMaterial = randomMaterial;
	}

	[ContextMenu("GetRendererList")]
	public void GetRendererList()
	{
		targetRendererList.Clear();
		targetRendererList.AddRange(this.gameObject.GetComponentsInChildren<Renderer>(true));
	}

	public static void ReplaceMaterialArray(ref Material[] current, Material old, Material targetNew)
	{
		for (int i = 0; i < current.Length; i++)
		{
			// Matches by reference and replaces every slot that holds old.
			if (old ==  current[i])
			{
				current[i] = targetNew;
			}
		}
	}
	
}
