/*
 * Builds one AdventureStageCell from a prefab loaded through BundleResources. The cell is parented
 * under the given transform, or under this object when none is given, and its anchored position
 * and scale are reset.
 */
using UnityEngine;

public class AdventureCellSpawner : Spawner<AdventureStageCell>
{
    AdventureStageCell InstanceCell(Transform parentTransform)
    {
        // Every child of this spawner is destroyed first, so cells left from earlier spawns are
        // removed. A cell placed under a different parent is not touched, and Unity defers Destroy
        // to the end of the frame.
        foreach (Transform item in transform)
        {
            Destroy(item.gameObject);
        }

        GameObject m = null;
	    
        m = BundleResources.Load("Prefabs/UI/Cell/AdventureStageCell") as GameObject;
	    
        GameObject go = Object.Instantiate(m);

        if (parentTransform != null)
        {
            go.transform.SetParent(parentTransform);
        }
        else
        {
            go.transform.SetParent(transform);
        }
        
        var rectTr = go.GetComponent<RectTransform>();
        if (rectTr != null)
        {
            rectTr.anchoredPosition = Vector3.zero;
            rectTr.localScale = Vector3.one;
        }
        return go.GetComponent<AdventureStageCell>();
    }

    public override AdventureStageCell Spawn(Transform targetParent = null)
    {
        return InstanceCell(targetParent);
    }
}
