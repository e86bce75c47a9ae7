// Stand-ins for the minimap asset's scripts (bl_MiniMap, bl_MiniMapItem): the map follows a target, and an
// item makes its icon, an object with an Image, when it starts.
using UnityEngine;
using UnityEngine.UI;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject Target;
    public void SetTarget(GameObject target) => Target = target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public GameObject cacheItem;

    void Start()
    {
        cacheItem = new GameObject(name + " icon");
        cacheItem.AddComponent<Image>();
    }
}
